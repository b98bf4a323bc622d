internal sealed class HuffmanTables
{
    internal HuffmanNode LiteralTree;
    internal HuffmanNode DistanceTree;
}
