using UnityEngine;
using UnityEngine.UI;

public class TextLoc : MonoBehaviour
{
	public string key;

    private Text text;

    // Start is called before the first frame update
    void Start()
    {
		text = GetComponent<Text>();
		// The 0.2 second delay gives Localizator time to be ready before the first lookup; the
		// concatenation turns a null result into an empty string.
		Invoke("Loc", 0.2f);
    }

	void Loc()
	{
        text.text = string.Empty + Localizator.GetString(key);
    }
}
