// Stand-in for GBNHZshow of the LANRIDOR ads SDK: there is no ad network, so no ad is shown.
public class GBNHZshow
{
    public static readonly GBNHZshow Instance = new GBNHZshow();

    public int showCalls; // ads asked for (none is shown)

    public void Show(LANRIDORAdmobShow.INTERSTITIAL_TYPE type) { showCalls++; }
}
