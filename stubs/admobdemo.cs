// Stand-in for the ad plug-in's script: shows no ad, only logs each call.
using UnityEngine;

public class admobdemo : MonoBehaviour
{
    public void bannerAD_Show() => Debug.Log("AD: banner");

    public void Int_Ads_Show() => Debug.Log("AD: full screen");

    public void AD_ShowChartBoostInt() => Debug.Log("AD: ChartBoost full screen");
}
