/*
 * Exposes app-wide settings as static properties backed by the Xamarin.Forms
 * Application.Current.Properties dictionary, so Application.Current must exist before any of them
 * is read or written. Simple values such as dates, the Guid, bools, ints and doubles are stored
 * boxed. Model objects are stored as Newtonsoft JSON strings and deserialized on every read, so
 * each get returns a new instance that must be assigned back for changes to persist. Every setter
 * writes the dictionary and then starts SavePropertiesAsync without awaiting it, and the
 * display-related setters notify listeners through AppBroatcast first.
 */
using System;
using Xamarin.Forms;
using Newtonsoft.Json;
using CodexApiClient.Api.Models;
using PhotoApp.Models;
using Xamarin.Essentials;

namespace PhotoApp.Xtra.Storage
{
    public static class AppSettings
    {
        public static DateTime? Registrierungszeitpunkt
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("Registrierungszeitpunkt"))
                {
                    return (DateTime?)(Application.Current.Properties["Registrierungszeitpunkt"]);
                }
                else
                {
                    // Inserting null makes later ContainsKey checks succeed, but the entry stays
                    // in memory only until some setter calls SavePropertiesAsync.
                    Application.Current.Properties["Registrierungszeitpunkt"] = null;
                    return null;
                }
            }
            set
            {
                Application.Current.Properties["Registrierungszeitpunkt"] = value;
                // The returned task is discarded, so the setter returns before the write finishes
                // and any save error is not observed here.
                Application.Current.SavePropertiesAsync();
            }
        }

        /// <summary>
        /// Same nullable-date pattern as Registrierungszeitpunkt, under its own key.
        /// </summary>
        public static DateTime? Freischaltezeitpunkt
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("Freischaltezeitpunkt"))
                {
                    return (DateTime?)(Application.Current.Properties["Freischaltezeitpunkt"]);
                }
                else
                {
                    Application.Current.Properties["Freischaltezeitpunkt"] = null;
                    return null;
                }
            }
            set
            {
                Application.Current.Properties["Freischaltezeitpunkt"] = value;
                Application.Current.SavePropertiesAsync();
            }
        }

        public static Guid DeviceIdent
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("DeviceIdent"))
                {
                    return (Guid)(Application.Current.Properties["DeviceIdent"]);
                }
                else
                {
                    // A fresh Guid is created on the first read and kept in memory, so later reads
                    // in the session return the same value. It reaches storage only when a later
                    // SavePropertiesAsync call runs.
                    Application.Current.Properties["DeviceIdent"] = Guid.NewGuid();
                    return (Guid)(Application.Current.Properties["DeviceIdent"]);
                }
            }
            set
            {
                Application.Current.Properties["DeviceIdent"] = value;
                Application.Current.SavePropertiesAsync();
            }
        }

        /// <summary>
        /// Stored as a JSON string. Unlike the date properties, a missing key yields null without
        /// inserting anything.
        /// </summary>
        public static Konfiguration CodexConfig
        {
            get
            {               
                if ((Application.Current.Properties).ContainsKey("CodexConfig"))
                {
                    return JsonConvert.DeserializeObject<Konfiguration>((string)(Application.Current.Properties["CodexConfig"]));                    
                }
                return null;                
            }
            set
            {
                // Assigning null stores the JSON text "null", which deserializes back to null on
                // the next read.
                Application.Current.Properties["CodexConfig"] = JsonConvert.SerializeObject(value);
                Application.Current.SavePropertiesAsync();
            }
        }

        public static RegistrierungStatus DeviceLicenseState
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("DeviceLicenseState"))
                {
                    return JsonConvert.DeserializeObject<RegistrierungStatus>((string)(Application.Current.Properties["DeviceLicenseState"]));
                }                
                return null;
            }
            set
            {
                // A null assignment leaves any earlier stored state in place, so this property
                // cannot be cleared through the setter. The save still starts either way.
                if (value != null)
                {
                    Application.Current.Properties["DeviceLicenseState"] = JsonConvert.SerializeObject(value);
                }

                Application.Current.SavePropertiesAsync();
            }
        }
        
        public static ImageEditorSettings ImageEditorSettings
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("ImageEditorSettings"))
                {
                    // Each read deserializes a new object. Editing its members changes nothing
                    // stored until the object is assigned back through the setter.
                    return JsonConvert.DeserializeObject<ImageEditorSettings>((string)(Application.Current.Properties["ImageEditorSettings"]));
                }
                else
                {
                    // The default constant is serialized and then immediately deserialized. The
                    // caller therefore gets a separate copy rather than the shared AppConstants
                    // instance, and the stored default has the same JSON form as a value written
                    // by the setter.
                    Application.Current.Properties["ImageEditorSettings"] = JsonConvert.SerializeObject(AppConstants.STDIMAGEEDITOR);
                    return JsonConvert.DeserializeObject<ImageEditorSettings>((string)Application.Current.Properties["ImageEditorSettings"]);
                }
            }

            set
            {
                Application.Current.Properties["ImageEditorSettings"] = JsonConvert.SerializeObject(value);                
                Application.Current.SavePropertiesAsync();
            }
        }

        /// <summary>
        /// Uses the same JSON round trip and default-copy scheme as ImageEditorSettings, with
        /// AppConstants.STDCAMERAOPTIONS as the default.
        /// </summary>
        public static CameraOption CamaraSettings
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("CamaraSettings"))
                {
                    return JsonConvert.DeserializeObject<CameraOption>((string)(Application.Current.Properties["CamaraSettings"]));
                }
                else
                {
                    Application.Current.Properties["CamaraSettings"] = JsonConvert.SerializeObject(AppConstants.STDCAMERAOPTIONS);
                    return JsonConvert.DeserializeObject<CameraOption>((string)Application.Current.Properties["CamaraSettings"]);
                }
            }
            set
            {
                Application.Current.Properties["CamaraSettings"] = JsonConvert.SerializeObject(value);             
                Application.Current.SavePropertiesAsync();
            }
        }

        public static bool UseMultiCameraModul
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("UseMultiCameraModul"))
                {
                    return ((bool)(Application.Current.Properties["UseMultiCameraModul"]));
                }
                else
                {
                    // Defaults to true when nothing has been stored, and this default is held only
                    // in memory until a save runs.
                    Application.Current.Properties["UseMultiCameraModul"] = true;
                    return (bool)Application.Current.Properties["UseMultiCameraModul"];
                }
            }

            set
            {
                Application.Current.Properties["UseMultiCameraModul"] = value;
                Application.Current.SavePropertiesAsync();
            }
        }

        public static bool BoldFont
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("BoldFont"))
                {
                    return ((bool)(Application.Current.Properties["BoldFont"]));
                }
                else
                {                   
                    // Defaults to false; the same false is both inserted and returned.
                    Application.Current.Properties["BoldFont"] = false;
                    return false;
                }
            }

            set
            {
                Application.Current.Properties["BoldFont"] = value;
                // Listeners are notified before the save starts, so a handler that reads BoldFont
                // already sees the new in-memory value.
                AppBroatcast.Current.Send(nameof(AppSettings), nameof(BoldFont));
                Application.Current.SavePropertiesAsync();
            }
        }


        public static int NewCameraThumbnailSize
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("NewCameraThumbnailSize"))
                {                    
                    // The unboxing cast expects a boxed int, which is what both this getter's
                    // default and the setter write.
                    return ((int)(Application.Current.Properties["NewCameraThumbnailSize"]));
                }
                else
                {
                    Application.Current.Properties["NewCameraThumbnailSize"] = 1024;                                        
                    return 1024;
                }
            }

            set
            {
                // Only negative values are replaced, and zero is stored as given. For example,
                // setting -5 stores 1024, the same value the getter falls back to when the key is
                // missing.
                if (value < 0)
                {
                    value = 1024;
                }

                Application.Current.Properties["NewCameraThumbnailSize"] = value;
                // The notification carries only the class and property names, so receivers must
                // read the new value back through this property.
                AppBroatcast.Current.Send(nameof(AppSettings), nameof(NewCameraThumbnailSize));
                Application.Current.SavePropertiesAsync();
            }
        }         

        public static double IconFactorSize
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("IconFactorSize"))
                {
                    return ((double)(Application.Current.Properties["IconFactorSize"]));
                }
                else
                {                    
                    // A missing key returns 1 without inserting it, unlike the bool and int
                    // properties above that store their default on first read.
                    return 1;
                }
            }

            set
            {
                Application.Current.Properties["IconFactorSize"] = value;
                // The broadcast runs before the save is started, matching the order used by
                // BoldFont and NewCameraThumbnailSize.
                AppBroatcast.Current.Send(nameof(AppSettings), nameof(IconFactorSize));
                Application.Current.SavePropertiesAsync();
            }
        }

        public static double FontFactor
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("FontFactor"))
                {
                    return ((double)(Application.Current.Properties["FontFactor"]));
                }
                else
                {                   
                    // Like IconFactorSize, the fallback of 1 is returned without being written to
                    // the dictionary.
                    return 1;
                }
            }

            set
            {
                Application.Current.Properties["FontFactor"] = value;
                AppBroatcast.Current.Send(nameof(AppSettings), nameof(FontFactor));
                Application.Current.SavePropertiesAsync();
            }
        }

        /// <summary>
        /// Follows the same nullable-date pattern as Registrierungszeitpunkt. Null means no value
        /// has been recorded yet.
        /// </summary>
        public static DateTime? SYNCTIME_Projekte
        {
            get
            {
                if ((Application.Current.Properties).ContainsKey("SYNCTIME_Projekte"))
                {
                    return (DateTime?)(Application.Current.Properties["SYNCTIME_Projekte"]);
                }
                else
                {
                    Application.Current.Properties["SYNCTIME_Projekte"] = null;
                    return null;
                }
            }
            set
            {
                Application.Current.Properties["SYNCTIME_Projekte"] = value;
                Application.Current.SavePropertiesAsync();
            }
        }

    }
}
