/*
 * Adapts the image editor's toolbar in the constructor. A back item is inserted at the front, then
 * built-in items are restyled by position and one is removed. All the indexes count from the list
 * after the insertion.
 */
using Syncfusion.SfImageEditor.XForms;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.Control.Output;
using Xamarin.Forms;

namespace PhotoApp.Control
{
    public class XamSfImageEditor : SfImageEditor
    {
        public XamSfImageEditor()
        {
            // Inserting at index 0 moves every built-in item one place right, and the indexes
            // below rely on that shift.
            ToolbarSettings.ToolbarItems.Insert(0, new HeaderToolbarItem()
            {
                Icon = ImageSource.FromResource("PhotoApp.Assets.Icons.arrow-left_dark.png"),
                Name = "Backstack",
                IconHeight = 25
            });
            EnableAutoSelectText = true;

            #region Save
            // The item at index 8 becomes an icon-only save button.
            ToolbarSettings.ToolbarItems[8].Text = string.Empty;
            ToolbarSettings.ToolbarItems[8].Icon = ImageSource.FromResource("PhotoApp.Assets.Icons.content-save.png");
            ToolbarSettings.ToolbarItems[8].IconHeight = 25;
            #endregion Save


            #region UNDO REDO
            ToolbarSettings.ToolbarItems[6].IconHeight = 25;
            ToolbarSettings.ToolbarItems[7].IconHeight = 25;
            #endregion UNDO REDO
 
            
            #region CANCEL
            var cancel_item = ToolbarSettings.ToolbarItems[5];
            cancel_item.Text = string.Empty;            
            cancel_item.IconHeight = 25;
            cancel_item.Icon = ImageSource.FromResource("PhotoApp.Assets.Icons.block-helper.png");
            // This runs after the restyling above, so it removes the item at 7 that was just given
            // height 25, and the save item moves from index 8 to 7.
            ToolbarSettings.ToolbarItems.RemoveAt(7);

            #endregion CANCEL

        }
        /// <summary>
        /// Adds nothing to the base layout handling.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
        }

    }
}
