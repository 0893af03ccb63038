// Stand-in for the Evernote client library's data types (Evernote.EDAM.Type): only the members that
// the uploader calls.
using System.Collections.Generic;

namespace Evernote.EDAM.Type
{
    public class Data
    {
        public int Size { get; set; }
        public byte[] BodyHash { get; set; }
        public byte[] Body { get; set; }
    }

    public class Resource
    {
        public string Mime { get; set; }
        public Data Data { get; set; }
    }

    public class Note
    {
        public string NotebookGuid { get; set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public long Created { get; set; }
        public long Updated { get; set; }
        public List<Resource> Resources { get; set; }
    }

    public class Notebook
    {
        public string Guid { get; set; }
        public string Name { get; set; }
    }

    public class User
    {
        public string Username { get; set; }
    }
}
