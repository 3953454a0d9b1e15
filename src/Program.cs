/*
 * Turns on visual styles and runs Form3 as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace FileList
{
    static class Program
    {
        //アプリケーションのエントリポイント
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form3());
        }
    }
}
