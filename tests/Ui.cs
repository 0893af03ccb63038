using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EvernoteUploader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Cards, a list file and a service folder for the tests, and a driver that answers the modal
/// dialogs the way a user would.
/// </summary>
static class Ui
{
    public const string DefaultNotebook = "nb-default";
    public const string OtherNotebook = "nb-other";

    public static string NewDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "uploader-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Card(string dir, string name, ImageFormat format)
    {
        string path = Path.Combine(dir, name);
        using (Bitmap b = new Bitmap(20, 30))
        {
            b.SetPixel(3, 4, Color.Red);
            b.Save(path, format);
        }
        return path;
    }

    public static string ListFile(string dir, params string[] lines)
    {
        string path = Path.Combine(dir, "list.txt");
        File.WriteAllLines(path, lines, Encoding.GetEncoding(932));
        return path;
    }

    /// <summary>
    /// Makes the stand-in's service folder with the account "taro" and points EVERNOTE_STUB_DIR at it.
    /// The default notebook comes second in the list, which is ordered by name.
    /// </summary>
    public static string Service()
    {
        string dir = NewDir();
        Directory.CreateDirectory(Path.Combine(dir, "taro"));
        File.WriteAllText(Path.Combine(dir, "taro", "password"), "secret");
        File.WriteAllLines(Path.Combine(dir, "taro", "notebooks"), new[] { DefaultNotebook + "\t年賀状", OtherNotebook + "\tはがき" });
        Environment.SetEnvironmentVariable("EVERNOTE_STUB_DIR", dir);
        return Path.Combine(dir, "taro");
    }

    public static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// Runs act while a timer answers what it opens: each message box is noted and closed, and the
    /// login dialog is noted and given "taro" with the next password, or cancelled when none is left.
    /// Returns the notes in order.
    /// </summary>
    public static List<string> Drive(Action act, params string[] passwords)
    {
        List<string> seen = new List<string>();
        Queue<string> left = new Queue<string>(passwords);
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    seen.Add((string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f));
                    f.Close();
                    return;
                }
            }
            foreach (EvernoteClientLogin login in Application.OpenForms.OfType<EvernoteClientLogin>().Where(f => f.Visible).ToList())
            {
                seen.Add("login");
                if (left.Count == 0)
                {
                    login.BeginInvoke((Action)Find<Button>(login, "btnCancel").PerformClick);
                    continue;
                }
                Find<TextBox>(login, "textUserName").Text = "taro";
                Find<TextBox>(login, "textPassword").Text = left.Dequeue();
                login.BeginInvoke((Action)Find<Button>(login, "btnLogin").PerformClick);
            }
        };
        timer.Start();
        try
        {
            act();
        }
        finally
        {
            timer.Dispose();
        }
        return seen;
    }

    /// <summary>
    /// Shows the main window as the program does and signs in to the account that Service made.
    /// </summary>
    public static SelectHagaki SignedIn(string list)
    {
        SelectHagaki form = new SelectHagaki(list);
        Drive(() => form.Show(), "secret");
        return form;
    }

    /// <summary>
    /// Checks every card.
    /// </summary>
    public static void CheckAll(Form form)
    {
        foreach (ListViewItem card in Find<ListView>(form, "HagakiList").Items)
        {
            card.Checked = true;
        }
    }

    /// <summary>
    /// Has act run, on the UI thread, when the log first shows text.
    /// </summary>
    public static void WhenLogged(Form form, string text, Action act)
    {
        TextBox log = Find<TextBox>(form, "textLog");
        bool done = false;
        log.TextChanged += (s, e) =>
        {
            if (!done && log.Text.Contains(text))
            {
                done = true;
                act();
            }
        };
    }

    /// <summary>
    /// Presses アップロード and pumps messages until the worker has given the controls back.
    /// </summary>
    public static void Upload(Form form)
    {
        Find<Button>(form, "btnUpload").PerformClick();
        DateTime end = DateTime.Now.AddSeconds(30);
        while (Find<Button>(form, "btnCancel").Enabled && DateTime.Now < end)
        {
            Application.DoEvents();
        }
    }

    /// <summary>
    /// The notes stored in a notebook of the stand-in's service folder, as (title, MIME type, body).
    /// </summary>
    public static List<Tuple<string, string, byte[]>> Notes(string account, string notebook)
    {
        string dir = Path.Combine(account, notebook);
        if (!Directory.Exists(dir))
        {
            return new List<Tuple<string, string, byte[]>>();
        }
        return Directory.GetDirectories(dir)
            .Select(d => Tuple.Create(File.ReadAllText(Path.Combine(d, "title")), File.ReadAllText(Path.Combine(d, "0.mime")), File.ReadAllBytes(Path.Combine(d, "0.body"))))
            .OrderBy(n => n.Item1).ToList();
    }
}
