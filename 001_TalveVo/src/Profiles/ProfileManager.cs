using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using TalveVo.BatchShippingServer;
using TalveVo.DataProviders.WebStores;
using TalveVo.Profiles.Version1;

namespace TalveVo.Profiles
{
    /// <summary>
    /// Keeps the profiles, one file each in the host's profiles folder. One set of Profile objects
    /// serves the whole process, so in-memory state such as LastRefreshTime is seen by every caller.
    /// </summary>
    internal static class ProfileManager
    {
        private const string FileExtension = ".xml";

        private class Entry
        {
            internal Profile Profile;
            internal DateTime LastWriteTimeUtc;
        }

        private static readonly object sync = new object();

        // Loaded profiles by file path; null until the folder is first read.
        private static Dictionary<string, Entry> profiles;

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(Profile));

        private static string ProfilesFolder
        {
            get
            {
                string folder = SmuiApi.GetProfilesFolder();
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// The profile with the given ID, or null.
        /// </summary>
        internal static Profile GetProfile(string id)
        {
            lock (sync)
            {
                Profile profile = Loaded().FirstOrDefault(p => p.HasId(id));
                if (profile == null)
                {
                    profile = Rescan().FirstOrDefault(p => p.HasId(id));
                }
                return profile;
            }
        }

        /// <summary>
        /// The batch profiles already loaded, without reading the folder again.
        /// </summary>
        internal static Profile[] GetBatchProfiles()
        {
            lock (sync)
            {
                return Loaded().Where(IsBatchProfile).ToArray();
            }
        }

        internal static Profile[] GetLatestBatchProfiles()
        {
            lock (sync)
            {
                return Rescan().Where(IsBatchProfile).ToArray();
            }
        }

        internal static Profile[] GetLatestSingleScanProfiles()
        {
            lock (sync)
            {
                return Rescan().ToArray();
            }
        }

        private static bool IsBatchProfile(Profile profile)
        {
            ProviderType type = profile.Provider == null ? ProviderType.None : profile.Provider.ProviderType;
            return type == ProviderType.Odbc || type == ProviderType.Xml || type == ProviderType.WebStore;
        }

        /// <summary>
        /// Writes the profile, with its sensitive data encrypted, to the file named after it. A
        /// profile without an ID gets one first.
        /// </summary>
        internal static void SaveProfile(Profile profile)
        {
            lock (sync)
            {
                Loaded();
                profile.GenerateId();
                string path = Path.Combine(ProfilesFolder, ToFileName(profile.Name));
                Profile clone = (Profile)profile.Clone();
                clone.EncryptData();
                using (StreamWriter writer = new StreamWriter(path))
                {
                    serializer.Serialize(writer, clone);
                }

                if (profile.diskFileName != path)
                {
                    Forget(profile.diskFileName);
                }
                profile.diskFileName = path;
                profiles[path] = new Entry { Profile = profile, LastWriteTimeUtc = File.GetLastWriteTimeUtc(path) };
            }
        }

        /// <summary>
        /// Deletes the profile's file only; its provider is left alone.
        /// </summary>
        internal static void RemoveProfile(Profile profile)
        {
            lock (sync)
            {
                Loaded();
                Forget(profile.diskFileName);
            }
        }

        /// <summary>
        /// Deletes a profile file and drops its loaded profile.
        /// </summary>
        private static void Forget(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                profiles.Remove(path);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
        }

        /// <summary>
        /// Compares profile names as their file names compare.
        /// </summary>
        internal static int CompareProfileNames(string name1, string name2)
        {
            return string.CompareOrdinal(ToFileName(name1), ToFileName(name2));
        }

        private static string ToFileName(string profileName)
        {
            string name = profileName ?? string.Empty;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name.Trim() + FileExtension;
        }

        private static IEnumerable<Profile> Loaded()
        {
            if (profiles == null)
            {
                Rescan();
            }
            return profiles.Values.Select(e => e.Profile).ToList();
        }

        /// <summary>
        /// Reads the folder again: new and changed files are loaded, removed ones dropped, and
        /// the objects of unchanged files kept.
        /// </summary>
        private static List<Profile> Rescan()
        {
            if (profiles == null)
            {
                profiles = new Dictionary<string, Entry>();
            }
            string[] files = Directory.GetFiles(ProfilesFolder, "*" + FileExtension);
            foreach (string path in profiles.Keys.Except(files).ToList())
            {
                profiles.Remove(path);
            }

            List<Profile> unsaved = new List<Profile>();
            foreach (string path in files)
            {
                DateTime lastWrite = File.GetLastWriteTimeUtc(path);
                Entry entry;
                if (profiles.TryGetValue(path, out entry) && entry.LastWriteTimeUtc == lastWrite)
                {
                    continue;
                }
                profiles.Remove(path);
                bool converted;
                Profile profile = Load(path, out converted);
                if (profile == null)
                {
                    continue;
                }
                profiles[path] = new Entry { Profile = profile, LastWriteTimeUtc = lastWrite };
                if (converted || !profile.HasValidId)
                {
                    unsaved.Add(profile);
                }
            }

            // IDs handed to the host must resolve later, so a new ID is saved at once.
            foreach (Profile profile in unsaved)
            {
                SaveProfile(profile);
            }
            return profiles.Values.Select(e => e.Profile).ToList();
        }

        /// <summary>
        /// Loads one profile file; a version 1 file is converted. Null when the file can't be read.
        /// </summary>
        private static Profile Load(string path, out bool converted)
        {
            converted = false;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(path);
                Profile profile;
                if (doc.DocumentElement.GetAttributeNode("Version") == null)
                {
                    profile = Profile_V1.LoadAndConvert(path);
                    converted = profile != null;
                }
                else
                {
                    using (XmlNodeReader reader = new XmlNodeReader(doc))
                    {
                        profile = (Profile)serializer.Deserialize(reader);
                    }
                    profile.encrypted = true;
                    profile.DecryptData();
                }
                if (profile != null)
                {
                    profile.diskFileName = path;
                    profile.LastRefreshTime = profile.LastRefreshTimePreviousSession;
                }
                return profile;
            }
            catch (Exception e)
            {
                SmuiApi.LogMessage("Cannot load profile " + path);
                SmuiApi.LogMessage(e);
                return null;
            }
        }

        /// <summary>
        /// Hands the print results to each profile named by an item's ShippingProfile/Identity;
        /// each provider picks its own items.
        /// </summary>
        internal static void PostbackBatchOrders(BoingDocument printResults)
        {
            IEnumerable<string> ids = printResults.GetItemNodes().Select(item => printResults.GetProfileId(item))
                .Where(id => !string.IsNullOrEmpty(id)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            foreach (string id in ids)
            {
                Profile profile = GetProfile(id);
                if (profile == null)
                {
                    SmuiApi.LogMessage("PostbackBatchOrders: no profile " + id);
                    continue;
                }
                profile.PostbackBatchOrders(printResults);
            }
        }

        /// <summary>
        /// Makes the web-store profiles match the stores on the server: new stores get a profile,
        /// known ones are updated, and a profile whose store is gone loses its file.
        /// </summary>
        internal static void SynchronizeProfiles()
        {
            if (!SmuiApi.IsConnected())
            {
                return;
            }
            MerchantInfo[] stores = BatchServerInterface.Instance.GetWebStores();
            lock (sync)
            {
                List<Profile> webStoreProfiles = Rescan().Where(p => p.IsWebStore).ToList();
                foreach (MerchantInfo store in stores)
                {
                    Profile profile = webStoreProfiles.FirstOrDefault(p => p.HasId(store.WebstoreId));
                    if (profile == null)
                    {
                        SaveProfile(WebStoreProvider.CreateProfileFrom(store));
                    }
                    else if (((WebStoreProvider)profile.Provider).UpdateFrom(store) | profile.Provider.UpdateProfile(profile))
                    {
                        SaveProfile(profile);
                    }
                }
                foreach (Profile profile in webStoreProfiles.Where(p => !stores.Any(s => p.HasId(s.WebstoreId))))
                {
                    RemoveProfile(profile);
                }
            }
        }

        /// <summary>
        /// Shows the profile manager with the batch or the single-scan profiles.
        /// </summary>
        internal static DialogResult LaunchUI(IWin32Window parent, bool isBatch)
        {
            using (ManageProfiles form = new ManageProfiles(isBatch, false))
            {
                return form.ShowDialog(parent);
            }
        }

        /// <summary>
        /// Shows the batch profile manager, telling the user that no batch profile exists yet.
        /// </summary>
        internal static DialogResult LaunchBatchNagUI(IWin32Window parent)
        {
            using (ManageProfiles form = new ManageProfiles(true, true))
            {
                return form.ShowDialog(parent);
            }
        }
    }
}
