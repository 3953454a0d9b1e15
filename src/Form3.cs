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
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Items.AddRange(new object[] { "なし", "MD5", "SHA1", "SHA256", "SHA384", "SHA512", "RIPEMD160" });
            comboBox1.SelectedIndex = 0;
            button1.SetBounds(290, 45, 100, 30);
            button1.Text = "出力";
            Controls.AddRange(new Control[] { textBox1, comboBox1, button1 });
        }
    }
}
