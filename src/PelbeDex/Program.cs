using System;
using System.Windows.Forms;
using OEM_Info;

namespace PelbeDex
{
    static class Program
    {
        /// <summary>
        /// Arguments, in any order: a brand (an OEM_Name such as OEM_Zensalia; Peldenor stays the
        /// default) and F for °F (°C by default).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool fahrenheit = false;
            foreach (string arg in args)
            {
                OEM_Name name;
                if (String.Compare(arg, "F", true) == 0)
                    fahrenheit = true;
                else if (Enum.TryParse(arg, out name))
                    OEM.Set(name);
            }

            Application.EnableVisualStyles();
            Application.Run(new MainForm(new Units(fahrenheit)));
        }
    }
}
