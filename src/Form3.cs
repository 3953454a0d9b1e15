/*
 * A window takes a folder path and a hash choice, then writes a CSV with one row per file found
 * under that folder. The click handler checks the folder, asks for a save path, stores the combo
 * box index in the static HashType and calls WriteCsv. WriteCsv walks the tree through GetFiles
 * and fills one Output per file. HashType is shared static state that WriteCsv reads, so it must
 * be set before each call, as the tests do.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace FileList
{
    //フォルダとハッシュの種類を選ぶウィンドウ
    class Form3 : Form
    {
        //0:なし 1:MD5 2:SHA1 3:SHA256 4:SHA384 5:SHA512 6:RIPEMD160
        public static int HashType;

        TextBox textBox1 = new TextBox();
        ComboBox comboBox1 = new ComboBox();
        Button button1 = new Button();

        public Form3()
        {
            Text = "FileList";
            ClientSize = new System.Drawing.Size(400, 80);
            textBox1.SetBounds(10, 10, 380, 20);
            comboBox1.SetBounds(10, 45, 200, 20);
            // DropDownList blocks typed text, so SelectedIndex stays within the seven items, whose
            // order matches the HashType numbering.
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Items.AddRange(new object[] { "なし", "MD5", "SHA1", "SHA256", "SHA384", "SHA512", "RIPEMD160" });
            comboBox1.SelectedIndex = 0;
            button1.SetBounds(290, 45, 100, 30);
            button1.Text = "出力";
            button1.Click += button1_Click;
            Controls.AddRange(new Control[] { textBox1, comboBox1, button1 });
        }

        void button1_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(textBox1.Text))
            {
                MessageBox.Show("フォルダが見つかりません");
                return;
            }
            using (SaveFileDialog saveFileDialog1 = new SaveFileDialog { Filter = "CSVファイル(*.csv)|*.csv" })
            {
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // HashType is set only after the dialog returns OK, so cancelling keeps the
                    // previous value.
                    HashType = comboBox1.SelectedIndex;
                    WriteCsv(textBox1.Text, saveFileDialog1.FileName);
                    MessageBox.Show("出力しました");
                }
            }
        }

        //フォルダ以下の全ファイルを1行ずつcsvに出力
        public static void WriteCsv(string folder, string csvPath)
        {
            // Passing false overwrites an existing file, and Encoding.UTF8 writes a byte order
            // mark before the header.
            using (StreamWriter writer = new StreamWriter(csvPath, false, Encoding.UTF8))
            {
                writer.WriteLine("FullName,DirectoryName,Name,Extension,Length,CreationTime,LastWriteTime,LastAccessTime,Attributes,Hash,Version");
                foreach (string file in GetFiles(folder))
                {
                    Output output = new Output();
                    output.Src = file;
                    output.SetValue();
                    // Files for which SetValue clears enable, such as one that no longer exists,
                    // get no row.
                    if (!output.enable)
                    {
                        continue;
                    }
                    //なしの時はハッシュを取らない
                    if (HashType != 0)
                    {
                        output.SetHash();
                    }
                    output.SetVer();
                    // Convert.ToString turns a null entry into an empty string, so an unset hash
                    // gives an empty quoted field.
                    object[] values = { output.FullName, output.DirectoryName, output.Name, output.Extension, output.Length, output.CreationTime, output.LastWriteTime, output.LastAccessTime, output.Attributes, output.hash, output.ver };
                    //カンマを含む値があるので全項目を""で囲む
                    output.OutString = string.Join(",", Array.ConvertAll(values, v => "\"" + Convert.ToString(v).Replace("\"", "\"\"") + "\""));
                    // Inner quotes are doubled, so a value a,b"c is written as "a,b""c" and stays
                    // one field.
                    writer.WriteLine(output.OutString);
                }
            }
        }

        //読めないフォルダは飛ばす
        static IEnumerable<string> GetFiles(string folder)
        {
            try
            {
                // SelectMany lists subfolders lazily, so each nested GetFiles runs its own try
                // while rows are written; an unreadable subfolder then adds no files, and an
                // unreadable top folder gives a header-only CSV.
                return Directory.GetFiles(folder).Concat(Directory.GetDirectories(folder).SelectMany(GetFiles));
            }
            catch (UnauthorizedAccessException)
            {
                return new string[0];
            }
        }
    }
}
