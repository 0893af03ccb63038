using System;
using System.Windows.Forms;

namespace EvernoteUploader
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        /// <param name="args">args[0] はリストファイルのパス</param>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new SelectHagaki(args[0]));
        }
    }
}
