/// <summary>
/// A label showing its key's localized text.
/// </summary>
public class LocalizedUILabel : UILabel
{
    public string key;

    void Awake()
    {
        text = Localizator.GetString(key);
    }
}
