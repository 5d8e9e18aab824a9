// Stand-in for Xamarin.Essentials' device APIs. The phone's part is played by this machine:
// PHOTOAPP_DATA chooses the app data folder (cache below it), PHOTOAPP_LOCATION ("lat;lon") the
// last known position (unset: none), and Map records what it was asked to open.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class AppData
    {
        /// <summary>The folder of all app data on this machine (PHOTOAPP_DATA, else a temp folder).</summary>
        public static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("PHOTOAPP_DATA");
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Path.GetTempPath(), "PhotoApp");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }

    public static class FileSystem
    {
        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(AppData.Folder, "cache")).FullName;
        public static string AppDataDirectory => AppData.Folder;
    }

    public enum DisplayOrientation { Unknown, Portrait, Landscape }

    public struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    /// <summary>A phone of 1080 x 1920 pixels at density 2.625.</summary>
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 1920, 2.625);
    }

    public struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;
        private DevicePlatform(string name) { _name = name; }
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public bool Equals(DevicePlatform other) => _name == other._name;
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? "";
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync()
        {
            string value = Environment.GetEnvironmentVariable("PHOTOAPP_LOCATION");
            if (string.IsNullOrEmpty(value))
                return Task.FromResult<Location>(null);
            string[] parts = value.Split(';');
            return Task.FromResult(new Location(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture)));
        }
    }

    public static class Map
    {
        /// <summary>Every location that the app asked the phone to open on its map.</summary>
        public static List<Location> Opened { get; } = new List<Location>();

        public static Task OpenAsync(Location location)
        {
            Opened.Add(location);
            return Task.CompletedTask;
        }
    }
}
