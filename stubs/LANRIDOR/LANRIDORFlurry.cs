// Stand-in for LANRIDORFlurry of the LANRIDOR analytics SDK (Flurry): events are recorded, not sent.
using System.Collections.Generic;

public class LANRIDORFlurry
{
    public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();

    // "name" or "name: key=value"
    public readonly List<string> events = new List<string>();

    public void pSetEventStr(string name) { events.Add(name); }

    public void pSetEventNameKeyVal(string name, string key, string value) { events.Add(name + ": " + key + "=" + value); }

    public static implicit operator bool(LANRIDORFlurry flurry) { return !ReferenceEquals(flurry, null); }
}
