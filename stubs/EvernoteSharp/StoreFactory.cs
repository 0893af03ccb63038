// Stand-in for the EvernoteSharp client library and the Evernote service it reaches. The service is
// the folder named by EVERNOTE_STUB_DIR: a folder per user holding "password" and "notebooks".
using System;
using System.IO;
using System.Net;
using Evernote.EDAM.Type;

namespace EvernoteSharp
{
    public class StoreFactory
    {
        private string serviceDir;
        private string userDir;

        /// <summary>
        /// Reaches the service; throws when EVERNOTE_STUB_DIR is unset or names no folder.
        /// </summary>
        public StoreFactory()
        {
            serviceDir = Environment.GetEnvironmentVariable("EVERNOTE_STUB_DIR");
            if (string.IsNullOrEmpty(serviceDir) || !Directory.Exists(serviceDir))
            {
                throw new WebException("The Evernote service cannot be reached.");
            }
        }

        /// <summary>
        /// Signs in and returns the authentication token; throws when the sign-in is refused.
        /// </summary>
        public string Authenticate(string username, string password, out User user)
        {
            string dir = Path.Combine(serviceDir, username);
            string passwordFile = Path.Combine(dir, "password");
            if (username == "" || !File.Exists(passwordFile))
            {
                throw new UnauthorizedAccessException("Unknown user name.");
            }
            if (File.ReadAllText(passwordFile).TrimEnd('\r', '\n') != password)
            {
                throw new UnauthorizedAccessException("Wrong password.");
            }
            userDir = dir;
            user = new User { Username = username };
            return username + ":" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// The signed-in account's note store.
        /// </summary>
        public NoteStoreWrapper CreateNoteStore()
        {
            if (userDir == null)
            {
                throw new InvalidOperationException("Not signed in.");
            }
            return new NoteStoreWrapper(userDir);
        }
    }
}
