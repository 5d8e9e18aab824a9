/*
 * A plain data holder for one function entry: the enum value it stands for, its icon and text, and
 * a nullable enabled flag.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;



using TallaVan.Base;

namespace CalneVel.Control.Functions
{
    public class FunctionstripeFunction
    {
        public System.Enum Function { get; set; }
        public TallaVan.Base.IconBase FunctionIcon { get; set; }
        public string FunctionText { get; set; }
        public bool? isEnabled { get; set; }
    }
}
