/*
 * Places a note marker on a grid of six string rows and koma columns, 22 komas per string, and
 * animates it there. setValue and updatePosition add the shared playingNoteValue offset to the
 * note's value and pass the sum to setPosition, which also refreshes the label through setName.
 * setName records the resting scale that hit later pulses from. Makam colouring runs as
 * startSetMakam, then one setMakam per entry, then endSetMakam. The static getTel, getKoma and
 * pitchCal expose the same row and column split, and a pitch ratio, to other code.
 */
using System;
using Prime31.GoKitLite;
using UnityEngine;

public class Note : MonoBehaviour
{
    /// <summary>
    /// Colour role ids read by setColor; setMakam passes the second element of each entry here.
    /// </summary>
    public const int PESTIZ = 0;
    public const int YEDEN = 1;
    public const int KARAR = 2;
    public const int ARA = 3;
    public const int GUCLU = 4;
    public const int CESNI = 5;

    /// <summary>
    /// The note's own position before the shared offset is added; hit and setMakam compare against
    /// this value.
    /// </summary>
    int value;

    public TextMesh header;
    public SpriteRenderer spriteHeader;
    public Sprite[] sprites;
    public String noteName = string.Empty;

    /// <summary>
    /// Y coordinate of each string row, indexed by the clamped row index 0 to 5.
    /// </summary>
    private float[] strPos = { -6.72f, -5.574f, -4.28f, -3f, -1.851f, -0.6f };
    public static String[] noteNames = {
		"Do", string.Empty, string.Empty, string.Empty, "bak.#", "km.#", string.Empty, string.Empty, "bm.#", "Re",
		string.Empty, string.Empty, string.Empty, "km.b", "bak.b", string.Empty, string.Empty, "Ko.b", "Mi", string.Empty, string.Empty,
		string.Empty, "Fa", "Ko.#", string.Empty, string.Empty, "bak.#", "km.#", string.Empty, string.Empty, "bm.#", 
		"Sol", string.Empty, string.Empty, string.Empty, "km.b", "bak.b", string.Empty, string.Empty, "Ko.b", 
		"La", string.Empty, string.Empty, string.Empty, "km.b", "bak.b", string.Empty, string.Empty, "Ko.b", 
		"Si", string.Empty, string.Empty, "Ko.b"
	};

    /// <summary>
    /// Offset added to every note's value; after changing it, updatePosition must run on each note
    /// to move it.
    /// </summary>
    public static int playingNoteValue = 0;
    public static float komadx = .5f;



    void Start()
    {
    }

    public void setValue(int val)
    {
        value = val;
        transform.localPosition = Vector3.zero;
        setPosition(val + playingNoteValue);
    }

    public void setPosition(int pos)
    {

        // Positions below -22 hide the note and both labels instead of placing it.
        if (pos < -22)
        {
            renderer.enabled = false;
            header.gameObject.SetActive(false);
            spriteHeader.gameObject.SetActive(false);
        }
        else
        {
            renderer.enabled = true;
            setName(noteName);

            // Splits pos into a row and a koma column; pos 30 gives floor(1.36)+1 = 2 and koma 8,
            // so y = -4.28 and x = 4.
            int strIndex = Mathf.FloorToInt(pos / 22f) + 1;
            int tell = strIndex - 5;
            int komaPos = pos % 22;
            // C# remainder keeps the sign of pos, so -10 % 22 gives -10, which is corrected here
            // to 12.
            if (komaPos < 0)
            {
                komaPos += 22;
            }
            // Rows past the last string are clamped, and their extra komas are carried onto the
            // column; pos 120 gives row 6, clamped to 5, with koma 10 + 22 = 32.
            if (strIndex > 5)
            {
                strIndex = 5;
                komaPos += tell * 22;
            }
            else if (strIndex < 0)
            {
                strIndex = 0;
                komaPos += (tell + 5) * 22;
            }

            Vector3 pos3 = new Vector3();
            pos3.y = strPos[strIndex];
            pos3.x += komaPos * komadx;
            pos3.z = -.15f;
            transform.localRotation = Quaternion.identity;
            // Stopping the previous move first keeps two position tweens from fighting over the
            // transform.
            GoKitLite.instance.stopTween(positionTweenId, false);
            positionTweenId = GoKitLite.instance.localPositionTo(transform, .5f, pos3, 0f, GoKitLiteEasing.Elastic.EaseOut, false).getId();
        }
    }

    int hitTweenId0;
    int hitTweenId1;
    public void hit(int val)
    {
        // Only the note whose value matches the played value reacts, although the broadcast
        // reaches every note.
        if (value == val)
        {
            // Cancelling a running pulse keeps stacked tweens from leaving the note at some scale
            // other than defaultScale.
            GoKitLite.instance.stopTween(hitTweenId0, false);
            GoKitLite.instance.stopTween(hitTweenId1, false);

            // Grows to twice the resting size over 0.08 s, then the chained tween returns it to
            // defaultScale over another 0.08 s.
            Vector3 hitScale = defaultScale * 2f;
            GoKitLite.Tween t = GoKitLite.instance.scaleTo(transform, .080f, hitScale, 0f, GoKitLiteEasing.Linear.EaseNone, false);
            hitTweenId0 = t.getId();
            hitTweenId1 = t.next(.080f, defaultScale, 0f, GoKitLiteEasing.Linear.EaseNone, false).getId();
        }
    }

    int positionTweenId;
    public void updatePosition()
    {
        setPosition(value + playingNoteValue);
    }

    public void setName(String name)
    {
        noteName = name;
        // Accidental names get a sprite from sprites by fixed index; any other name is shown as
        // text at 1.3 scale.
        if (name.Equals("bak.b"))
        {
            setSpriteHeader(0);
        }
        else if (name.Equals("bak.#"))
        {
            setSpriteHeader(1);
        }
        else if (name.Equals("km.b"))
        {
            setSpriteHeader(2);
        }
        else if (name.Equals("Ko.b"))
        {
            setSpriteHeader(3);
        }
        else if (name.Equals("km.#"))
        {
            setSpriteHeader(4);
        }
        else if (name.Equals("bm.#"))
        {
            setSpriteHeader(5);
        }
        else if (name.Equals("Ko.#"))
        {
            setSpriteHeader(6);
        }
        else
        {
            transform.localScale = Vector3.one * 1.3f;
            header.gameObject.SetActive(true);
            header.text = name;
            spriteHeader.gameObject.SetActive(false);
        }
        // Captured after the branch, so hit pulses from this size; the sprite branches keep
        // whatever scale the transform already had.
        defaultScale = transform.localScale;
    }

    void setSpriteHeader(int index)
    {
        spriteHeader.gameObject.SetActive(true);
        header.gameObject.SetActive(false);
        spriteHeader.sprite = sprites[index];
    }

    Vector3 defaultScale;

    bool isInMakam = false;
    public void startSetMakam()
    {
        isInMakam = false;
    }

    public void setMakam(int[] note)
    {
        if (note[0] == value)
        {
            isInMakam = true;
            setColor(note[1]);
        }
    }

    public void endSetMakam()
    {
        // Notes that no setMakam call matched since startSetMakam go back to white.
        if (!isInMakam)
        {
            GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    void onEndMakamComplete()
    {
        renderer.enabled = false;
        header.gameObject.SetActive(false);
    }

    void setColor(int id)
    {
        Renkler r = Sap.instance.renkler;
        Color c = Color.white;
        // An id outside the six constants leaves the colour white.
        switch (id)
        {
            case YEDEN:
                c = r.yeden;
                break;
            case KARAR:
                c = r.karar;
                break;
            case ARA:
                c = r.ara;
                break;
            case PESTIZ:
                c = r.pestiz;
                break;
            case CESNI:
                c = r.cesni;
                break;
            case GUCLU:
                c = r.guclu;
                break;
        }
        GetComponent<SpriteRenderer>().color = c;
    }

    /// <summary>
    /// Uses the same row split as setPosition but reversed, so row 5 returns 0; a value of 30 gives
    /// row 2 and returns 3.
    /// </summary>
    public static int getTel(int value)
    {
        int val = value + Note.playingNoteValue;
        int strIndex = Mathf.FloorToInt(val / 22f) + 1;
        if (strIndex > 5)
        {
            strIndex = 5;
        }
        else if (strIndex < 0)
        {
            strIndex = 0;
        }
        return 5 - strIndex;
    }

    /// <summary>
    /// Computes the column exactly as setPosition does, but without the rule that hides positions
    /// below -22.
    /// </summary>
    public static int getKoma(int value)
    {
        int val = value + Note.playingNoteValue;
        int strIndex = Mathf.FloorToInt(val / 22f) + 1;
        int tell = strIndex - 5;
        int komaPos = val % 22;
        if (komaPos < 0)
        {
            komaPos += 22;
        }
        if (strIndex > 5)
        {
            komaPos += tell * 22;
        }
        else if (strIndex < 0)
        {
            komaPos += (tell + 5) * 22;
        }
        return komaPos;
    }


    /// <summary>
    /// Each koma is 1/53 of an octave, so koma 0 gives a ratio of 1 and koma 53 gives 2.
    /// </summary>
    public static float pitchCal(int koma)
    {
        return Mathf.Pow(2f, koma / 53f);
    }
	
}
