/// <summary>
/// Holds the menu music's AudioSource; kept across scenes, heard only while music is enabled.
/// </summary>
public class MenuMusic : MusicPlayer
{
    public static new MenuMusic Instance;

    protected override bool Claim()
    {
        if (Instance)
            return false;
        Instance = this;
        return true;
    }
}
