using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CodexApiClient.Api.Models
{
    /// <summary>
    /// A registration as it is sent to the server. The form edits it directly, so each change is
    /// announced.
    /// </summary>
    public class Registrierung : INotifyPropertyChanged
    {
        private string _Firma;
        private string _Ort;
        private string _Mail;

        public string Firma { get => _Firma; set { _Firma = value; OnPropertyChanged(); } }
        public string Ort { get => _Ort; set { _Ort = value; OnPropertyChanged(); } }
        public string Mail { get => _Mail; set { _Mail = value; OnPropertyChanged(); } }
        public Guid DeviceId { get; set; }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
