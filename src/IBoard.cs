/// <summary>
/// Contract for an object whose text can be set and read back as a string.
/// </summary>
interface IBoard
{
    void SetText(string str);
    string GetText();
}
