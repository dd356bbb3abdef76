using Newtonsoft.Json;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CredentialManagement;
using System.IO;


namespace OCR_Capture
{
    /// <summary>
    /// Keeps sign-in tokens either RSA-encrypted in the Windows Credential Manager or as JSON in
    /// CopyCat\tokenInfo.json under the roaming AppData folder.
    /// </summary>
    class RsaCredentialManager
    {
        private RSACryptoServiceProvider rsa;

        public RsaCredentialManager()
        {
            // The named key container keeps the key pair in the user's key store, so a token
            // encrypted by one instance or run can be decrypted by any later one.
            rsa = new RSACryptoServiceProvider(new CspParameters { KeyContainerName = "CopyCat" });
        }

        public void SaveEncryptedTokenToCredentialManager(string credentialName, string token)
        {
            // Encrypt the token
            byte[] encryptedTokenBytes = EncryptData(token);
            // Base64 turns the cipher bytes into text because the credential password is stored as
            // a string.
            string encryptedToken = Convert.ToBase64String(encryptedTokenBytes);

            // Store the encrypted token securely in Windows Credential Manager
            StoreInWindowsCredentialManager(credentialName, encryptedToken);

        }

        public string RetrieveAndDecryptTokenFromCredentialManager(string credentialName)
        {
            // Retrieve the encrypted token securely from Windows Credential Manager
            string encryptedToken = RetrieveFromWindowsCredentialManager(credentialName);

            // Reverses the Base64 step of SaveEncryptedTokenToCredentialManager.
            return DecryptData(Convert.FromBase64String(encryptedToken));
        }

        public void ModifyEncryptedTokenInCredentialManager(string credentialName, string newToken)
        {
            // Delete the existing encrypted token from Windows Credential Manager
            DeleteCredentialFromWindowsCredentialManager(credentialName);
            SaveEncryptedTokenToCredentialManager(credentialName, newToken);

        }

        public void DeleteCredentialFromCredentialManager(string credentialName)
        {
            // Delete the existing encrypted token from Windows Credential Manager
            DeleteCredentialFromWindowsCredentialManager(credentialName);

        }

        private byte[] EncryptData(string data)
        {
            byte[] bytesToEncrypt = Encoding.UTF8.GetBytes(data);
            // false selects PKCS#1 v1.5 padding, which takes at most the key size in bytes less 11
            // (117 with the default 1024-bit key), so longer tokens are encrypted block by block.
            int blockSize = rsa.KeySize / 8 - 11;
            return Enumerable.Range(0, (bytesToEncrypt.Length + blockSize - 1) / blockSize)
                .SelectMany(i => rsa.Encrypt(bytesToEncrypt.Skip(i * blockSize).Take(blockSize).ToArray(), false)).ToArray();
        }
        private string DecryptData(byte[] encryptedData)
        {
            // Each block of cipher text is the key size in bytes long; the empty not-found string
            // holds no block and so gives back an empty token.
            int blockSize = rsa.KeySize / 8;
            byte[] decryptedData = Enumerable.Range(0, encryptedData.Length / blockSize)
                .SelectMany(i => rsa.Decrypt(encryptedData.Skip(i * blockSize).Take(blockSize).ToArray(), false)).ToArray();
            return Encoding.UTF8.GetString(decryptedData);
        }

        public void StoreInWindowsCredentialManager(string credentialName, string password)
        {
            //Delete it if already exists
            DeleteCredentialFromWindowsCredentialManager(credentialName);

            using (var cred = new Credential())
            {
                cred.Target = credentialName;
                cred.Password = password;
                cred.Type = CredentialType.Generic;
                // LocalComputer keeps the credential across logons, but only on this machine.
                cred.PersistanceType = PersistanceType.LocalComputer;
                cred.Save();
            }
        }

        public string RetrieveFromWindowsCredentialManager(string credentialName)
        {

            using (var cred = new Credential() { Target = credentialName })
            {
                if (cred.Load())
                    return cred.Password;
            }
            // An empty string is the not-found signal that
            // DeleteCredentialFromWindowsCredentialManager tests for.
            return "";
        }

        public void DeleteCredentialFromWindowsCredentialManager(string credentialName)
        {
            // Check if the credential exists in Windows Credential Manager
            string existingToken = RetrieveFromWindowsCredentialManager(credentialName);
            // Delete is attempted only for a credential that loads with a non-empty password.
            if (existingToken != "")
            {
                // Delete the existing token if any
                using (var cred = new Credential() { Target = credentialName })
                {
                        cred.Delete();
                }
            }

        }
        public void DeleteCredentialFromFile()
        {
            // Define the file path
            string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CopyCat");
            string filePath = Path.Combine(folderPath, "tokenInfo.json");
            // Only IOException is swallowed; an UnauthorizedAccessException still reaches the
            // caller.
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (IOException)
            {
                // IO errors while deleting the file are ignored
            }
        }

        public void SaveTokenInfoAsFile(TokenInfo tokenInfo)
        {
            // Define the file path
            string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CopyCat");
            string filePath = Path.Combine(folderPath, "tokenInfo.json");

            // Create the directory if it does not exist
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            // Serialize the token info to JSON
            string jsonString = JsonConvert.SerializeObject(tokenInfo);

            // Write the JSON string to the file, overwriting the file each time
            File.WriteAllText(filePath, jsonString);
        }

        public TokenInfo LoadTokenInfoFromFile()
        {
            string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CopyCat", "tokenInfo.json");
            if (File.Exists(filePath))
            {
                string jsonString = File.ReadAllText(filePath);
                // Malformed JSON throws; a file holding just null yields null, the same as a
                // missing file.
                return JsonConvert.DeserializeObject<TokenInfo>(jsonString);
            }

            // A missing file gives null, so callers must treat null as no saved tokens.
            return null;
        }

    }
    /// <summary>
    /// Shape of tokenInfo.json; the property names become the JSON keys.
    /// </summary>
    public class TokenInfo
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public string Realm { get; set; }
    }

}
