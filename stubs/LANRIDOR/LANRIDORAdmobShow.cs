// Stand-in for LANRIDORAdmobShow of the LANRIDOR ads SDK: the interstitial kinds only.
public static class LANRIDORAdmobShow
{
    public enum INTERSTITIAL_TYPE { UPGRADE }
}
