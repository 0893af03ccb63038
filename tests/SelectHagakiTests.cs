using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvernoteUploader;
using Xunit;

public class SelectHagakiTests
{
    [Fact]
    public void CardList_ReadsTheReadableCardsByLineYearAndField()
    {
        string dir = Ui.NewDir();
        string png = Ui.Card(dir, "年賀状.png", ImageFormat.Png);
        string jpg = Ui.Card(dir, "暑中.jpg", ImageFormat.Jpeg);
        string bmp = Ui.Card(dir, "その他.bmp", ImageFormat.Bmp);
        string broken = Path.Combine(dir, "broken.png");
        File.WriteAllText(broken, "not an image");
        string list = Ui.ListFile(dir,
            png + "\t\t\t" + jpg + "\t\t",
            "six fields\tare not here",
            "\t\t\t\t" + bmp + "\t" + broken);

        SelectHagaki form = new SelectHagaki(list);

        string[][] rows = Ui.Find<ListView>(form, "HagakiList").Items.Cast<ListViewItem>()
            .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        // The column sets kind and direction: column 0 gives 年賀状 送, 3 gives 暑中見舞 受, 4 gives その他 送,
        // and 5 (broken) gives その他 受.
        Assert.Equal(new[]
        {
            new[] { "年賀状.png", "2001", "年賀状", "送" },
            new[] { "暑中.jpg", "2001", "暑中見舞", "受" },
            new[] { "その他.bmp", "2003", "その他", "送" },
        }, rows);
        // An unreadable image is left out of the list and is logged with its year, kind and
        // direction.
        Assert.Contains(broken + "(2003年 その他 受)の読み込みに失敗しました。", Ui.Find<TextBox>(form, "textLog").Text);

        // A missing list file only shows this message box, which Drive records and closes.
        List<string> seen = Ui.Drive(() => new SelectHagaki(Path.Combine(dir, "none.txt")));
        Assert.Equal(new[] { "ファイルがありません" }, seen);
    }

    [Fact]
    public void SignIn_RefusesAWrongPasswordThenListsTheNotebooks_ClosesWithoutServiceOrOnCancel()
    {
        string dir = Ui.NewDir();
        string list = Ui.ListFile(dir, Ui.Card(dir, "a.png", ImageFormat.Png) + "\t\t\t\t\t");
        Ui.Service();
        SelectHagaki form = new SelectHagaki(list);

        // The first login gets "wrong" and the second "secret", so the dialog must stay open after
        // a refused sign-in.
        List<string> seen = Ui.Drive(() => form.Show(), "wrong", "secret");

        Assert.Equal(new[] { "login", "ログインに失敗しました。\r\nWrong password.", "login" }, seen);
        ComboBox combo = Ui.Find<ComboBox>(form, "comboAlbum");
        // Notebooks are listed by name, with はがき first, yet the account's default notebook 年賀状 is
        // selected.
        Assert.Equal(new[] { "はがき", "年賀状" }, combo.Items.Cast<object>().Select(i => i.ToString()));
        Assert.Equal("年賀状", combo.SelectedItem.ToString());
        form.Close();

        SelectHagaki cancelled = new SelectHagaki(list);
        // With no password left, Drive presses キャンセル, and declining to sign in disposes the main
        // window.
        Assert.Equal(new[] { "login" }, Ui.Drive(() => cancelled.Show()));
        Assert.True(cancelled.IsDisposed);

        // A missing folder makes the StoreFactory constructor throw, so only the connection
        // message appears, with no login dialog.
        Environment.SetEnvironmentVariable("EVERNOTE_STUB_DIR", Path.Combine(dir, "no-service"));
        SelectHagaki unreachable = new SelectHagaki(list);
        seen = Ui.Drive(() => unreachable.Show());
        Assert.StartsWith("Evernoteに接続できません。", Assert.Single(seen));
        Assert.True(unreachable.IsDisposed);
    }

    [Fact]
    public void Preview_ShowsTheSelectedCardOrTheWarningIconWhenItCanNoLongerBeRead()
    {
        string dir = Ui.NewDir();
        string png = Ui.Card(dir, "a.png", ImageFormat.Png);
        string gone = Ui.Card(dir, "b.png", ImageFormat.Png);
        Ui.Service();
        SelectHagaki form = Ui.SignedIn(Ui.ListFile(dir, png + "\t" + gone + "\t\t\t\t"));
        ListView cards = Ui.Find<ListView>(form, "HagakiList");
        PictureBox preview = Ui.Find<PictureBox>(form, "photoPreview");

        cards.Items[0].Selected = true;
        Assert.Equal(new Size(20, 30), preview.Image.Size);

        File.Delete(gone);
        cards.Items[0].Selected = false;
        cards.Items[1].Selected = true;
        // The file is deleted after the list was read, so selecting it shows the exclamation icon
        // at 40×40 instead.
        Assert.Equal(new Icon(SystemIcons.Exclamation, 40, 40).ToBitmap().Size, preview.Image.Size);
        form.Close();
    }

    [Fact]
    public void Checking_EnablesUploadUntilTheLastCardIsUnchecked()
    {
        string dir = Ui.NewDir();
        Ui.Service();
        SelectHagaki form = Ui.SignedIn(Ui.ListFile(dir, Ui.Card(dir, "a.png", ImageFormat.Png) + "\t" + Ui.Card(dir, "b.png", ImageFormat.Png) + "\t\t\t\t"));
        ListView cards = Ui.Find<ListView>(form, "HagakiList");
        Button upload = Ui.Find<Button>(form, "btnUpload");

        cards.Items[0].Checked = true;
        cards.Items[1].Checked = true;
        cards.Items[0].Checked = false;
        // Upload stays enabled while any card is checked.
        Assert.True(upload.Enabled);
        cards.Items[1].Checked = false;
        Assert.False(upload.Enabled);
        form.Close();
    }

    [Fact]
    public void Upload_SendsEachCheckedCardToTheSelectedNotebook_LogsTheCardsThatFail()
    {
        string dir = Ui.NewDir();
        string png = Ui.Card(dir, "a.png", ImageFormat.Png);
        string jpg = Ui.Card(dir, "b.jpg", ImageFormat.Jpeg);
        string tif = Ui.Card(dir, "c.tif", ImageFormat.Tiff);
        string gone = Ui.Card(dir, "d.png", ImageFormat.Png);
        string account = Ui.Service();
        SelectHagaki form = Ui.SignedIn(Ui.ListFile(dir, png + "\t" + jpg + "\t" + tif + "\t" + gone + "\t\t"));
        Ui.CheckAll(form);
        File.Delete(gone);
        // Index 0 is はがき, the non-default notebook, so notes must land in OtherNotebook.
        Ui.Find<ComboBox>(form, "comboAlbum").SelectedIndex = 0;

        Ui.Upload(form);

        List<Tuple<string, string, byte[]>> notes = Ui.Notes(account, Ui.OtherNotebook);
        Assert.Equal(new[] { "a.png", "b.jpg" }, notes.Select(n => n.Item1));
        Assert.Equal(new[] { "image/png", "image/jpeg" }, notes.Select(n => n.Item2));
        Assert.Equal(File.ReadAllBytes(png), notes[0].Item3);
        Assert.Equal(File.ReadAllBytes(jpg), notes[1].Item3);
        string log = Ui.Find<TextBox>(form, "textLog").Text;
        // c.tif is not stored, and the log names it and the target notebook.
        Assert.Contains("アップロードに失敗しました。[c.tif] -> [はがき]", log);
        Assert.Contains(gone + "の読み込みに失敗しました。", log);
        // Progress still reaches its end value of 1000 although two of the four cards fail.
        Assert.Equal(1000, Ui.Find<ProgressBar>(form, "progressBar").Value);
        form.Close();
    }

    [Fact]
    public void Cancel_StopsBeforeTheNextCard()
    {
        string dir = Ui.NewDir();
        string account = Ui.Service();
        SelectHagaki form = Ui.SignedIn(Ui.ListFile(dir, Ui.Card(dir, "a.png", ImageFormat.Png) + "\t" + Ui.Card(dir, "b.png", ImageFormat.Png) + "\t\t\t\t"));
        Ui.CheckAll(form);
        // キャンセル is pressed on the UI thread when the log first shows アップロード完了しました。, so the second
        // card must not be sent and progress must end at 0.
        Ui.WhenLogged(form, "アップロード完了しました。", Ui.Find<Button>(form, "btnCancel").PerformClick);

        Ui.Upload(form);

        Assert.Equal(new[] { "a.png" }, Ui.Notes(account, Ui.DefaultNotebook).Select(n => n.Item1));
        Assert.Contains("アップロードをキャンセルしました。", Ui.Find<TextBox>(form, "textLog").Text);
        Assert.Equal(0, Ui.Find<ProgressBar>(form, "progressBar").Value);
        form.Close();
    }

    [Fact]
    public void Close_StopsTheWorkerThread()
    {
        string dir = Ui.NewDir();
        string account = Ui.Service();
        SelectHagaki form = Ui.SignedIn(Ui.ListFile(dir, Ui.Card(dir, "a.png", ImageFormat.Png) + "\t\t\t\t\t"));
        Ui.CheckAll(form);
        // The window closes as soon as the start of the upload is logged.
        Ui.WhenLogged(form, "アップロードを開始します。", form.Close);

        Ui.Find<Button>(form, "btnUpload").PerformClick();
        // The worker is read from the private field ThreadSend by reflection, so renaming that
        // field breaks this test.
        System.Threading.Thread worker = (System.Threading.Thread)typeof(SelectHagaki)
            .GetField("ThreadSend", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
        DateTime end = DateTime.Now.AddSeconds(30);
        while (!form.IsDisposed && DateTime.Now < end)
        {
            Application.DoEvents();
        }

        // Closing must end the worker within five seconds, with nothing stored.
        Assert.True(worker.Join(5000));
        Assert.Empty(Ui.Notes(account, Ui.DefaultNotebook));
    }
}
