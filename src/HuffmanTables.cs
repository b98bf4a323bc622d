using System.Windows.Forms;

internal sealed class HuffmanTables
{
    internal HuffmanNode LiteralTree;
    internal HuffmanNode DistanceTree;
}
