/*
 * Loads a tab-separated list of postcard image paths into a checkable list that shows year, kind
 * and sent/received, and lets the user upload the checked images to a chosen Evernote notebook. On
 * load, a login dialog supplies the token and store factory, and UpdateAlbumFeed fills the
 * notebook combo box from them. The upload button starts a worker thread. Through Invoke, it reads
 * the selected notebook and checked files on the UI thread, then builds and uploads one note per
 * file, updating the log and progress bar. The cancel button and closing the form share the
 * bStopThread flag with the worker, and closing also aborts it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Security.Cryptography;

using EvernoteSharp;
using Evernote.EDAM.Type;

namespace EvernoteUploader
{
    public partial class SelectHagaki : Form
    {
        #region メンバ定義

        /// <summary>
        /// Combo box entry for one notebook; ToString returns dispname so the combo shows it, and
        /// id carries the notebook GUID that becomes the upload target.
        /// </summary>
        public class ComboItem
        {
            public string dispname;
            public string albumname;
            public string id;

            public ComboItem()
            {
                dispname = "";
                albumname = "";
                id = "";
            }

            public ComboItem(string strDispName)
            {
                dispname = strDispName;
                albumname = "";
                id = "";
            }

            public ComboItem(string strDispName, string strAlbumName, string strId)
            {
                dispname = strDispName;
                albumname = strAlbumName;
                id = strId;
            }

            public override string ToString()
            {
                return dispname;
            }
        }
        
        /// <summary>
        /// One checked file queued for upload; filelength drives the progress bar, and
        /// albumname/albumid stay empty until ThreadSendStart assigns the selected notebook.
        /// </summary>
        public class UploadItem
        {
            public string dispname;
            public string filepath;
            public long filelength;
            public string albumname;
            public string albumid;

            public UploadItem(string strDispName, string strFilePath, long lFileLength)
            {
                dispname = strDispName;
                filepath = strFilePath;
                filelength = lFileLength;
                albumname = "";
                albumid = "";

            }
            public UploadItem(string strDispName, string strFilePath, long lFileLength, string strAlbumName, string strAlbumId)
            {
                dispname = strDispName;
                filepath = strFilePath;
                filelength = lFileLength;
                albumname = strAlbumName;
                albumid = strAlbumId;

            }
        }
        
        /// <summary>
        /// Stays null until the login dialog returns a token; SelectHagaki_Load only runs the login
        /// when it is null.
        /// </summary>
        private string EvernoteAuthToken;
        /// <summary>
        /// Store factory taken from the login dialog; UpdateAlbumFeed creates noteStore from it,
        /// and UploadNote sends every note through that noteStore.
        /// </summary>
        private StoreFactory sf = null;
        private NoteStoreWrapper noteStore = null;
        private System.Threading.Thread ThreadSend;
        /// <summary>
        /// Cleared by btnUpload_Click, set by btnCancel_Click and FormClosing, and read by the
        /// worker thread before each file.
        /// </summary>
        private bool bStopThread;
        private List<ListViewItem> llvi = new List<ListViewItem>();

        /// <summary>
        /// The worker thread cannot touch controls directly, so it passes these delegates to Invoke
        /// to run the matching methods on the UI thread.
        /// </summary>
        private delegate void DelegateUpdateProgressBar(int iPercent);
        private delegate string DelegateGetSelectedAlbumName();
        private delegate string DelegateGetSelectedAlbumId();
        private delegate long DelegateGetCheckedHagakiList(List<UploadItem> list);
        private delegate void DelegateSetLogText(string str);
        private delegate void DelegateUpdateControl(bool bEnable);

        #endregion

        #region Private Method

        /// <summary>
        /// アップロードファイルのリストを取得する(メインスレッドから呼び出す)
        /// </summary>
        /// <param name="list">リスト</param>
        /// <returns>ファイルサイズ</returns>
        private long GetCheckedHagakiList(List<UploadItem> list)
        {
            // Opens each checked item's file, whose path is in Tag, only to read its length; files
            // that fail to open are logged and left out, so both the list and the returned total
            // cover only files that opened.
            long lAllFilesize = 0;
            foreach (ListViewItem lvi in HagakiList.CheckedItems)
            {
                try
                {
                    FileStream fs = new System.IO.FileStream(lvi.Tag.ToString(), FileMode.Open, FileAccess.Read);
                    UploadItem u = new UploadItem(lvi.Text, lvi.Tag.ToString(), fs.Length);
                    list.Add(u);
                    lAllFilesize += fs.Length;
                    fs.Close();

                }
                catch
                {
                    SetLogText(lvi.Tag.ToString() + "の読み込みに失敗しました。");
                }
            }
            return lAllFilesize;
        }

        /// <summary>
        /// 選択したアルバムを取得する(メインスレッドから呼び出す)
        /// </summary>
        /// <returns>選択したアルバム</returns>
        private string GetSelectedAlbumId()
        {
            // Returns the GUID of the selected notebook entry; GetSelectedAlbumName returns its
            // display name instead.
            ComboItem ci = comboAlbum.SelectedItem as ComboItem;
            return ci.id;
        }
        private string GetSelectedAlbumName()
        {
            ComboItem ci = comboAlbum.SelectedItem as ComboItem;
            return ci.dispname;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="strFileName">ファイル名</param>
        public SelectHagaki(string strFileName)
        {
            InitializeComponent();

            // 表示形式の初期化
            this.HagakiList.View = View.Details;
            // Switches the designer's List view to Details so the four columns below are visible.
            this.HagakiList.Columns.Add("ファイル名", 140, HorizontalAlignment.Center);
            this.HagakiList.Columns.Add("年", 50, HorizontalAlignment.Center);
            this.HagakiList.Columns.Add("種類", 70, HorizontalAlignment.Center);
            this.HagakiList.Columns.Add("送/受", 50, HorizontalAlignment.Center);

            // Both arrays are indexed by field position: each kind has a sent slot then a received
            // slot, so field 0 is 年賀状/送 and field 3 is 暑中見舞/受.
            string[] skind = new string[] { "年賀状", "年賀状", "暑中見舞", "暑中見舞", "その他", "その他" };
            string[] saction = new string[] { "送", "受", "送", "受", "送", "受" };

            // ファイルの情報を読み込んでリストアイテムに追加する
            int iAddYear = 0;

            try
            {
                // Each line is one year's record of six tab-separated image paths.
                StreamReader sr = new StreamReader(strFileName, Encoding.GetEncoding(932));

                while (sr.Peek() != -1)
                {
                    string str = sr.ReadLine();
                    string[] fields = str.Split('\t');

                    // A line without exactly six fields adds no items but still advances the year
                    // counter, so years stay tied to line position.
                    if (fields.Length != 6)
                    {
                        iAddYear++;
                        continue;
                    }

                    // Example: the first line gives 2001; if the second line is malformed it is
                    // skipped but counted, so the third line gives 2003.
                    int iYear = 2001 + iAddYear;

                    // ファイル名、年、種別、送受を取得する
                    for (int i = 0; i < 6; i++)
                    {
                        // An empty field means there is no card for that slot.
                        if (fields[i] == "")
                        {
                            continue;
                        }
                        string filename = "";
                        try
                        {
                            filename = Path.GetFileName(fields[i]);
                            // The image is loaded and disposed only to check that it can be read;
                            // a failure logs the slot's year, kind and direction and skips it.
                            Image img = Image.FromFile(fields[i]);
                            img.Dispose();
                        }
                        catch
                        {
                            SetLogText(fields[i] + "(" + iYear.ToString() + "年 " + skind[i] + " " + saction[i] + ")の読み込みに失敗しました。");
                            continue;
                        }

                        ListViewItem lvi = new ListViewItem(filename);
                        lvi.SubItems.Add(iYear.ToString());
                        lvi.SubItems.Add(skind[i]);
                        lvi.SubItems.Add(saction[i]);
                        // The full path kept in Tag is what the preview, the size check and the
                        // upload later read.
                        lvi.Tag = fields[i];
                        this.HagakiList.Items.Add(lvi);

                    }
                    iAddYear++;
                }

                sr.Close();
            }
            catch
            {
                // Any exception while opening or reading the list shows this message; items added
                // before the failure remain in the list.
                MessageBox.Show("ファイルがありません");
            }


        }

        #endregion

        /// <summary>
        /// 指定した画像ファイルパスからイメージの形式を得る
        /// </summary>
        /// <param name="filepath">ファイルパス</param>
        /// <returns>Mimetypeを表す文字列</returns>
        private static string GetMimeTypeByImageFile(string filepath)
        {
            // Yields an empty string when loading fails or the format is not GIF, JPEG, PNG or
            // BMP; CreateNote treats empty as a failed item.
            string str = "";
            try
            {
                Image image = Image.FromFile(filepath);
                System.Drawing.Imaging.ImageFormat imageFormat = image.RawFormat;
                if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
                {
                    str = "image/gif";
                }
                else if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
                {
                    str = "image/jpeg";
                }
                else if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
                {
                    str = "image/png";
                }
                else if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
                {
                    str = "image/bmp";
                }
                image.Dispose();
            }
            catch
            {
            }
            return str;

        }

        /// <summary>
        /// ファイル拡張子からMimeTypeを取得する
        /// </summary>
        /// <param name="extension">拡張子</param>
        /// <returns>取得したMimeType</returns>
        private static string GetMimeTypeByExtension(string extension)
        {
            // Looks up the "Content Type" value under the HKEY_CLASSES_ROOT subkey named exactly
            // by the argument, falling back to application/octet-stream when the key or value is
            // missing.
            string str = "application/octet-stream";

            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension);
            if (regKey != null)
            {
                object value = regKey.GetValue("Content Type");
                if (value != null)
                {
                    str = value.ToString();
                }
            }
            return str;
        }

        /// <summary>
        /// 初回ロード時にフォームの初期化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectHagaki_Load(object sender, EventArgs e)
        {
            if (EvernoteAuthToken == null)
            {
                EvernoteClientLogin ecl = new EvernoteClientLogin();
                if (ecl.SuccessMakeFactory() == false)
                {
                    this.Close();
                    return;
                }
                // ShowDialog blocks until the login dialog closes; if it leaves no token, the form
                // closes without loading notebooks.
                ecl.ShowDialog();
                EvernoteAuthToken = ecl.AuthenticationToken;
                User evernoteUser = ecl.User;
                if (EvernoteAuthToken == null)
                {
                    this.Close();
                    return;
                }
                sf = ecl.SFactory;

                UpdateAlbumFeed();
            }
        }

        /// <summary>
        /// 選択変更した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HagakiList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 前のプレビュー画像を解放する
            if (photoPreview.Image != null)
            {
                // Image.FromFile keeps the file locked until the image is disposed, so the old
                // preview is released before a new one is loaded.
                photoPreview.Image.Dispose();
            }
            if (HagakiList.SelectedItems.Count > 0)
            {
                this.Cursor = Cursors.WaitCursor;
                ListViewItem lvi = HagakiList.SelectedItems[0];
                string filename = lvi.Tag.ToString();
                try
                {
                    photoPreview.Image = Image.FromFile(filename);
                }
                catch 
                {
                    // An unreadable file shows an exclamation icon instead of leaving the previous
                    // image.
                    Icon icon = new Icon(SystemIcons.Exclamation, 40, 40);
                    photoPreview.Image = icon.ToBitmap();
                }
                this.Cursor = Cursors.Default;
            }
            else
            {
                photoPreview.Image = null;
            }

        }



        private void HagakiList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Upload is enabled only while at least one item is checked; during an upload
            // UpdateControl disables the list, so checks cannot change.
            if (HagakiList.CheckedItems.Count != 0)
            {
                btnUpload.Enabled = true;
            }
            else
            {
                btnUpload.Enabled = false;
            }

        }


        private void UpdateProgressBar(int iPercent)
        {
            // The value is per mille, since btnUpload_Click sets the range to 0–1000.
            progressBar.Value = iPercent;
        }




        #region アップロード処理

        /// <summary>
        /// ノートを作る
        /// </summary>
        /// <param name="ui">アップロードアイテム</param>
        /// <param name="data">添付対象</param>
        /// <param name="resource">リソース</param>
        /// <param name="note">ノート</param>
        /// <param name="resourceList">リソースリスト</param>
        /// <returns></returns>
        private bool CreateNote(UploadItem ui, Data data, Resource resource, Note note, List<Resource> resourceList)
        {
            // Fills the caller-supplied Data, Resource, Note and list in place; returns false if
            // reading the file fails or its image format is not recognised.
            try
            {
                FileStream fileStream = new FileStream(ui.filepath, FileMode.Open, FileAccess.Read);
                long fileLength = fileStream.Length;

                byte[] fileContent = new byte[fileLength];
                fileStream.Read(fileContent, 0, fileContent.Length);
                fileStream.Close();

                // The en-media hash attribute must equal the resource body's MD5 written as
                // lowercase hex without dashes, e.g. "AB-CD" becomes "abcd", so the note content
                // points at the attached image.
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] bodyHash = md5.ComputeHash(fileContent);
                string hashHex = BitConverter.ToString(bodyHash).ToLower().Replace("-", "");

                data.Size = fileContent.Length;
                data.BodyHash = bodyHash;
                data.Body = fileContent;

                string mimeType = GetMimeTypeByImageFile(ui.filepath);
                if (mimeType == "")
                {
                    return false;
                }
                resource.Mime = mimeType;
                resource.Data = data;
                // The notebook GUID comes from the ComboItem id that ThreadSendStart copied into
                // the item.
                note.NotebookGuid = ui.albumid;
                note.Title = ui.dispname;
                note.Content = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"
                    + "<!DOCTYPE en-note SYSTEM \"http://xml.evernote.com/pub/enml.dtd\">"
                    + "<en-note><en-media type=\"" + resource.Mime + "\" hash=\"" + hashHex + "\"/></en-note>";

                note.Updated = note.Created;

                resourceList.Add(resource);
                note.Resources = resourceList;

            }
            catch
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// ノートをアップロードする
        /// </summary>
        /// <param name="note"></param>
        /// <returns></returns>
        private bool UploadNote(Note note)
        {
            // Any exception from the note store is reduced to false, and only a generic failure
            // line is logged.
            try
            {
                noteStore.CreateNote(note);
            }
            catch
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Runs on the worker thread started by btnUpload_Click; every control access goes through
        /// Invoke.
        /// </summary>
        private void ThreadSendStart()
        {
            // コールバック関数をデリゲートに割り当てる
            DelegateSetLogText delegateSetLogText = new DelegateSetLogText(SetLogText);
            DelegateUpdateControl delegateUpdateControl = new DelegateUpdateControl(UpdateControl);
            DelegateUpdateProgressBar delegateUpdateProgressBar = new DelegateUpdateProgressBar(UpdateProgressBar);

            try
            {
                this.Invoke(delegateUpdateControl, false);

                long lAllFilesize = 0;
                long lFilesize = 0;
                List<UploadItem> list = new List<UploadItem>();

                // The notebook is read once before the loop, so every file in this run goes to the
                // same notebook.
                string albumname = (string)this.Invoke(new DelegateGetSelectedAlbumName(GetSelectedAlbumName));
                string albumid = (string)this.Invoke(new DelegateGetSelectedAlbumId(GetSelectedAlbumId));

                // Invoke returns object, so the total size computed on the UI thread is cast back
                // to long.
                lAllFilesize = (long)this.Invoke(new DelegateGetCheckedHagakiList(GetCheckedHagakiList), list);

                foreach (UploadItem u in list)
                {
                    // Cancellation is checked only between files, so a file already being uploaded
                    // finishes first.
                    if (bStopThread == true)
                    {
                        break;
                    }
                    u.albumname = albumname;
                    u.albumid = albumid;

                    bool bSuccess = true;

                    string logTarget = "[" + u.dispname + "] -> [" + u.albumname + "]";
                    this.Invoke(delegateSetLogText, "アップロードを開始します。" + logTarget);

                    // 添付対象のバイナリデータ
                    Data data = new Data();

                    // 添付ファイル情報
                    Resource resource = new Resource();

                    // ノート
                    Note note = new Note();

                    // 添付ファイルのリスト
                    List<Resource> resourceList = new List<Resource>();

                    bSuccess = CreateNote(u, data, resource, note, resourceList);

                    if (bSuccess == true)
                    {
                        bSuccess = UploadNote(note);
                    }
                    if (bSuccess == false)
                    {
                        this.Invoke(delegateSetLogText, "アップロードに失敗しました。" + logTarget);
                    }

                    // Failed files still count toward progress so the bar reaches 1000 at the end;
                    // e.g. files of 300 and 700 bytes give 300 then 1000.
                    lFilesize += u.filelength;
                    int percentage = (int)((lFilesize * 1000) / (lAllFilesize));

                    this.Invoke(delegateUpdateProgressBar, percentage);

                    if (bSuccess == true)
                    {
                        this.Invoke(delegateSetLogText, "アップロード完了しました。" + logTarget);
                    }

                }

                // キャンセル
                if (bStopThread == true)
                {
                    this.Invoke(delegateSetLogText, "アップロードをキャンセルしました。");
                    this.Invoke(delegateUpdateProgressBar, 0);
                }

                // Re-enables the controls once the loop ends, whether it finished or was
                // cancelled.
                this.Invoke(delegateUpdateControl, true);
            }
            catch (System.Threading.ThreadAbortException)
            {
                // 画面を閉じる時の中断はそのまま終える
            }
            catch (Exception ex)
            {
                // 途中のエラーをログに残し、操作できる状態に戻す
                this.Invoke(delegateSetLogText, "アップロードに失敗しました。" + ex.Message);
                this.Invoke(delegateUpdateControl, true);
            }
        }


        #endregion

        /// <summary>
        /// false locks the list, combo and upload button and enables cancel; true reverses that,
        /// but re-enables upload only if items are still checked.
        /// </summary>
        private void UpdateControl(bool bEnable)
        {
            comboAlbum.Enabled = bEnable;
            HagakiList.Enabled = bEnable;
            btnCancel.Enabled = !bEnable;
            if (HagakiList.CheckedItems.Count > 0 && bEnable == true)
            {
                btnUpload.Enabled = true;
            }
            else
            {
                btnUpload.Enabled = false;
            }
        }


        private void UpdateAlbumFeed()
        {
            // Requires sf from the login; each notebook becomes a combo entry, and the entry whose
            // GUID matches the default notebook is selected.
            noteStore = sf.CreateNoteStore();

            Notebook nb = noteStore.GetDefaultNotebook();
            string defaultGuid = nb.Guid;


            IList<Notebook> notebookList = noteStore.ListNotebooks();

            foreach (Notebook n in notebookList)
            {
                ComboItem ci = new ComboItem(n.Name, n.Name, n.Guid);
                comboAlbum.Items.Add(ci);
            }
            for (int i = 0; i < comboAlbum.Items.Count; i++)
            {
                ComboItem ci = comboAlbum.Items[i] as ComboItem;
                if (defaultGuid == ci.id)
                {
                    comboAlbum.SelectedIndex = i;
                }
            }


        }

        /// <summary>
        /// Sets the bar's range to 0–1000 and clears the stop flag before starting a fresh worker
        /// thread for each upload.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            UpdateControl(false);
            bStopThread = false;
            progressBar.Maximum = 1000;
            progressBar.Minimum = 0;
            UpdateProgressBar(0);

            ThreadSend = new System.Threading.Thread(ThreadSendStart);
            ThreadSend.Start();
        }

        private void comboAlbum_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only sets the flag; the worker stops before its next file.
            bStopThread = true;
        }

        private void SetLogText(string str)
        {
            // Must run on the UI thread; the worker reaches it only through Invoke.
            textLog.AppendText(str + "\r\n");
        }

        private void SelectHagaki_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Sets the stop flag and aborts the worker; ThreadSendStart catches
            // ThreadAbortException and ends without touching the form.
            bStopThread = true;
            if (ThreadSend != null)
            {
                ThreadSend.Abort();
            }
        }

        private void SelectHagaki_Shown(object sender, EventArgs e)
        {
            // Moves the caret to the end of the log so load failures logged by the constructor
            // scroll into view.
            textLog.Focus();
            textLog.SelectionLength = 0;
            textLog.SelectionStart = textLog.Text.Length;
            textLog.ScrollToCaret();
        }


    }
}
