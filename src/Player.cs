/*
 * Steps through songArray in FixedUpdate. Each entry holds a delay at index 0 and a note value at
 * index 1. When the countdown expires, the note is played through Sap and broadcast as hit, then
 * the countdown is reloaded from the next entry. start(s, end) needs songArray and speed set
 * beforehand, and it needs setFinishedHandler called before playback reaches end.
 */
using System;
using UnityEngine;
using SimpleJSON;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Counts down by one per fixed step, so a delay d waits about d * speed steps.
    /// </summary>
    private static float timer = 5f;

    public static JSONArray songArray;
    private static Action finishedHandler;
    private static int songP;
    public static float speed;
    private static int startPoint;
    private static int endPoint;
    private Sap udSap;

    // Use this for initialization
    void Start()
    {
        udSap = gameObject.GetComponent<Sap>();
    }



    private static bool isStart;
    private float latestTime;



    void FixedUpdate()
    {
        if (isStart)
        {
            timer--;
            if (timer <= 0)
            {
				Sap.latestpitchandkoma = ""+timer;
                udSap.playSound(songArray[songP][1].AsInt);
				// Reaches every Note on this object or its children; only the ones with a matching
				// value pulse.
				gameObject.BroadcastMessage("hit", songArray[songP][1].AsInt, SendMessageOptions.DontRequireReceiver);
                songP++;
                // Reaching the array end stops playback without calling the handler, unless
                // endPoint has also been reached.
                if (songP >= songArray.Count)
                {
                    isStart = false;
                }
                else
                {
                    timer = songArray[songP][0].AsFloat * speed;
					
                }
            }
            // Checked after every step, so reaching endPoint stops playback and calls
            // finishedHandler in the same fixed step.
            if (songP >= endPoint)
            {
                isStart = false;
                finishedHandler();
            }

        }
    }

    public static void start(int s, int end)
    {
        songP = s;
        endPoint = end;
        isStart = true;
        timer = songArray[songP][0].AsFloat * speed;
    }

    public static void stop()
    {
        isStart = false;
    }

    public static Boolean isPlaying()
    {
        return isStart;
    }

    public static void setFinishedHandler(System.Action handler)
    {
        finishedHandler = handler;
    }

}
