// Stand-in for the CredentialManagement package (a wrapper of Windows Credential Manager), which does
// not run here. Each credential is kept as a file named after its target in a folder of the user's
// own, written from what RsaCredentialManager calls.
using System;
using System.IO;

namespace CredentialManagement
{
    public enum CredentialType
    {
        Generic = 1,
        DomainPassword = 2
    }

    public enum PersistanceType
    {
        Session = 1,
        LocalComputer = 2,
        Enterprise = 3
    }

    public class Credential : IDisposable
    {
        public string Target { get; set; }
        public string Password { get; set; }
        public CredentialType Type { get; set; }
        public PersistanceType PersistanceType { get; set; }

        private string FilePath
        {
            get
            {
                string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CredentialManagement");
                return Path.Combine(folderPath, Uri.EscapeDataString(Target));
            }
        }

        public bool Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, Password);
            return true;
        }

        public bool Load()
        {
            if (!File.Exists(FilePath))
            {
                return false;
            }
            Password = File.ReadAllText(FilePath);
            return true;
        }

        public bool Delete()
        {
            if (!File.Exists(FilePath))
            {
                return false;
            }
            File.Delete(FilePath);
            return true;
        }

        public void Dispose()
        {
        }
    }
}
