/*
 * A user control for editing one level's name and percentage as text. The percentage box is
 * checked when it loses focus; an invalid entry only raises a message box and stays in the box.
 * Both properties read and write the raw text with no conversion.
 */
using System;
using System.Windows.Forms;

namespace TalmeRex
{
    public partial class TALLALORLevelInfoCntrl : UserControl
    {
        public TALLALORLevelInfoCntrl()
        {
            InitializeComponent();

            textBox2.LostFocus += new EventHandler(textBox2_LostFocus);
        }

        private void textBox2_LostFocus(object sender, EventArgs e)
        {
            // An empty box is not checked, so clearing the field raises no warning.
            if (null != textBox2.Text && 0 < textBox2.Text.Length)
            {
                if( false == isValidPercentage(textBox2.Text))
                    MessageBox.Show("Invalid percentage enered");
            }
        }

        public string percentageStr
        {
            get
            {
                return textBox2.Text;
            }

            set
            {
                textBox2.Text = value;
            }
        }

        public string levelName
        {
            get
            {
                return textBox1.Text;
            }

            set
            {
                if (null == textBox1)
                    return;

                textBox1.Text = value;
            }

        }
        /// <summary>
        /// Allows at most two characters before the first dot, and without a dot up to two digits
        /// or exactly 100: "99.5" and "100" pass, while "150", "100.5" and "1.2.3" fail.
        /// </summary>
        private bool isValidPercentage(string str)
        {
            if (null == str)
                return false;

            int len = str.Length;
            if (0 >= len)
                return false;

            int index = str.IndexOf('.');

            if (2 < index)
                return false;

            if (-1 == index && 3 < len)
                return false;

            //1 is the possible maximum value which is 100%
            if (-1 == index && 3 == len)
            {
                if ('1' != str[0] || '0' != str[1] || '0' != str[2])
                    return false;
                else
                    return true;
            }

            //check if it has more than one point 
            bool bDotFound = false;
            // Every character other than a single dot must be a digit, so signs and spaces fail.
            foreach (char ch in str)
            {
                if ('.' == ch)
                {
                    if (true == bDotFound)
                        return false;

                    bDotFound = true;
                }
                else
                {
                    if ('0' > ch || '9' < ch)
                        return false;
                }
            }

            return true;
        }

    }
}
