using System.Windows.Forms;

internal struct DecodeEntry
{
    public int extra;
    public int length;
}
