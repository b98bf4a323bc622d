internal struct DecodeEntry
{
    public int code;
    public int length;
}
