using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using MD5CHECKSUM2.mSettings;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace MD5CHECKSUM2
{
    public enum hashToType
    {
        file,
        text,
    }
}
