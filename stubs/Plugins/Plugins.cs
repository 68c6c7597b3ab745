// Stand-ins for the game's third-party plug-ins, which are not on these machines:
// GBNHZshow, the ad service (prints the placement, shows no ad); LANRIDORFlurry, the analytics
// wrapper (prints each event); the Adman ad SDK's data types and MIConvexHull's TriangulationCell,
// empty, so that the SDK files in src/ compile.
using System;

public class GBNHZshow
{
    static GBNHZshow instance;

    public static GBNHZshow Instance
    {
        get
        {
            if (instance == null) instance = new GBNHZshow();
            return instance;
        }
    }

    public void Show(string placement)
    {
        Console.WriteLine("ad " + placement + ": no ad shown");
    }
}

public class LANRIDORFlurry
{
    static LANRIDORFlurry instance;

    public static LANRIDORFlurry Instance
    {
        get
        {
            if (instance == null) instance = new LANRIDORFlurry();
            return instance;
        }
    }

    public void pSetEventStr(string eventName)
    {
        Console.WriteLine("event " + eventName);
    }

    public void pSetEventKeyVal(string eventName, string value)
    {
        Console.WriteLine("event " + eventName + ": " + value);
    }

    public void pEndTimedEvent(string eventName)
    {
        Console.WriteLine("event end " + eventName);
    }
}

namespace Adman
{
    public class AdmanData
    {
    }

    public class AdmanId
    {
    }

    public class UserId
    {
    }
}

namespace MIConvexHull
{
    public abstract class TriangulationCell<TVertex, TCell> where TCell : TriangulationCell<TVertex, TCell>
    {
    }
}
