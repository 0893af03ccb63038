// Stand-in for the EvernoteSharp note store and the Evernote service behind it. An account's
// "notebooks" file has a line per notebook, guid and name separated by a tab, the first one the
// default; a note is stored as files in a folder of its own under its notebook's guid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Evernote.EDAM.Type;

namespace EvernoteSharp
{
    public class NoteStoreWrapper
    {
        private string userDir;

        internal NoteStoreWrapper(string userDir)
        {
            this.userDir = userDir;
        }

        private List<Notebook> ReadNotebooks()
        {
            List<Notebook> list = new List<Notebook>();
            foreach (string line in File.ReadAllLines(Path.Combine(userDir, "notebooks")))
            {
                string[] fields = line.Split('\t');
                if (fields.Length == 2)
                {
                    list.Add(new Notebook { Guid = fields[0], Name = fields[1] });
                }
            }
            return list;
        }

        public Notebook GetDefaultNotebook()
        {
            return ReadNotebooks()[0];
        }

        /// <summary>
        /// The account's notebooks, ordered by name.
        /// </summary>
        public IList<Notebook> ListNotebooks()
        {
            return ReadNotebooks().OrderBy(n => n.Name, StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// Stores the note; throws when its notebook is not the account's, a resource's size or MD5
        /// does not match its body, or its content names no attached resource's hash.
        /// </summary>
        public void CreateNote(Note note)
        {
            if (!ReadNotebooks().Exists(n => n.Guid == note.NotebookGuid))
            {
                throw new ArgumentException("Notebook not found: " + note.NotebookGuid);
            }
            bool named = false;
            foreach (Resource r in note.Resources)
            {
                if (r.Data.Size != r.Data.Body.Length || !MD5.Create().ComputeHash(r.Data.Body).SequenceEqual(r.Data.BodyHash))
                {
                    throw new ArgumentException("Resource data does not match its size or hash.");
                }
                string hex = BitConverter.ToString(r.Data.BodyHash).Replace("-", "").ToLower();
                named |= note.Content.Contains("hash=\"" + hex + "\"");
            }
            if (!named)
            {
                throw new ArgumentException("The content names no attached resource.");
            }

            string dir = Path.Combine(userDir, note.NotebookGuid, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "title"), note.Title);
            File.WriteAllText(Path.Combine(dir, "content.enml"), note.Content);
            for (int i = 0; i < note.Resources.Count; i++)
            {
                File.WriteAllText(Path.Combine(dir, i + ".mime"), note.Resources[i].Mime);
                File.WriteAllBytes(Path.Combine(dir, i + ".body"), note.Resources[i].Data.Body);
            }
        }
    }
}
