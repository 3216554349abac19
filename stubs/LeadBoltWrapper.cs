using UnityEngine;

// A stand-in for the LeadBolt ad network's wrapper: it shows no ad and only writes a line.
public class LeadBoltWrapper
{
    public static void LoadAlert()
    {
        Debug.Log("LeadBolt alert: no ad network here");
    }
}
