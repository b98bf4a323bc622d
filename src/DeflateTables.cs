/// <summary>
/// Fixed Deflate tables and the helpers that turn code lengths into canonical Huffman codes and
/// binary decoding trees. The static constructor gives literal/length and distance symbols their
/// fixed lengths, runs both through CreateEntries and AssignCodes, and builds FixedTables from the
/// results with BuildTables. Any other array of lengths can take the same path. GetLengthBase and
/// the distance arrays turn a decoded symbol into its base value and extra-bit count.
/// </summary>
internal static class DeflateTables
{
    internal static readonly int[] CodeLengthOrder = { 16, 17, 18, 0, 8, 7, 9, 6, 10, 5, 11, 4, 12, 3, 13, 2, 14, 1, 15 };

    internal static readonly int[] DistanceBases =
    {
        1, 2, 3, 4, 5, 7, 9, 13, 17, 25, 33, 49, 65, 97, 129, 193, 257, 385, 513, 769,
        1025, 1537, 2049, 3073, 4097, 6145, 8193, 12289, 16385, 24577
    };

    internal static readonly int[] DistanceExtraBits =
    {
        0, 0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8,
        9, 9, 10, 10, 11, 11, 12, 12, 13, 13
    };

    internal static readonly DecodeEntry[] FixedLiteralCodes;

    internal static readonly DecodeEntry[] FixedDistanceCodes;

    internal static readonly HuffmanTables FixedTables;

    static DeflateTables()
    {
        int[] literalLengths = new int[288];
        for (int i = 0; i < 288; i++)
        {
            // Symbols 0–143 take 8 bits, 144–255 take 9, 256–279 take 7 and 280–287 take 8.
            literalLengths[i] = i < 144 ? 8 : i < 256 ? 9 : i < 280 ? 7 : 8;
        }
        int[] distanceLengths = new int[30];
        for (int i = 0; i < 30; i++)
        {
            distanceLengths[i] = 5;
        }
        FixedLiteralCodes = CreateEntries(literalLengths);
        FixedDistanceCodes = CreateEntries(distanceLengths);
        FixedTables = BuildTables(FixedLiteralCodes, FixedDistanceCodes);
    }

    internal static void GetLengthBase(int symbol, out int baseValue, out int extraBits)
    {
        // Expects a length symbol from 257 to 285. Symbols 257–264 map straight to lengths 3–10,
        // so 257 gives 3.
        if (symbol < 265)
        {
            baseValue = symbol - 254;
            extraBits = 0;
        }
        else if (symbol == 285)
        {
            baseValue = 258;
            extraBits = 0;
        }
        else
        {
            // Each group of four symbols doubles the step. Symbol 265 gets 1 extra bit and base (4
            // << 1) + 3 = 11; symbol 269 gets 2 extra bits and base (4 << 2) + 3 = 19.
            extraBits = (symbol - 261) / 4;
            baseValue = ((4 + ((symbol - 265) & 3)) << extraBits) + 3;
        }
    }

    internal static DecodeEntry[] CreateEntries(int[] lengths)
    {
        DecodeEntry[] entries = new DecodeEntry[lengths.Length];
        for (int i = 0; i < lengths.Length; i++)
        {
            entries[i].length = lengths[i];
        }
        AssignCodes(entries);
        return entries;
    }

    /// <summary>
    /// Shifting after each length gives canonical codes, with symbols of equal length numbered in
    /// index order. With lengths A=2, B=1, C=3 and D=3, B gets 0, A gets 10, C gets 110 and D gets
    /// 111.
    /// </summary>
    internal static void AssignCodes(DecodeEntry[] entries)
    {
        int code = 0;
        for (int bits = 1; bits <= 15; bits++)
        {
            IntList symbols = new IntList();
            for (int i = 0; i < entries.Length; i++)
            {
                if (entries[i].length == bits)
                {
                    symbols.Add(i);
                }
            }
            for (int i = 0; i < symbols.Count; i++)
            {
                entries[symbols[i]].code = code++;
            }
            code <<= 1;
        }
    }

    internal static HuffmanNode BuildTree(DecodeEntry[] entries)
    {
        HuffmanNode root = new HuffmanNode();
        for (int i = 0; i < entries.Length; i++)
        {
            HuffmanNode node = root;
            // Codes are walked from their most significant bit, the order in which Deflate reads
            // Huffman codes.
            for (int bit = entries[i].length - 1; bit >= 0; bit--)
            {
                if (((entries[i].code >> bit) & 1) == 0)
                {
                    node = node.Left ?? (node.Left = new HuffmanNode());
                }
                else
                {
                    node = node.Right ?? (node.Right = new HuffmanNode());
                }
            }
            // A length of 0 leaves node at root, so unused symbols are not placed in the tree.
            if (node != root)
            {
                node.IsLeaf = true;
                node.Value = (ushort)i;
            }
        }
        return root;
    }

    internal static HuffmanTables BuildTables(DecodeEntry[] lit, DecodeEntry[] dist)
    {
        HuffmanTables tables = new HuffmanTables();
        tables.LiteralTree = BuildTree(lit);
        tables.DistanceTree = BuildTree(dist);
        return tables;
    }
}
