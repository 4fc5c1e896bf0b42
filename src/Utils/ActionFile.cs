namespace telmeRex.Utils;

/// <summary> Файл вложения письма в памяти </summary>
public class ActionFile
{
    public string Name { get; set; }

    public byte[] Bytes { get; set; }
}
