/*
 * Enums that configure ad mediation and analytics: queue strategy, banner sizes, banner network,
 * analytics providers, store platform and product type. Most carry explicit integer values, so
 * reordering their members keeps their numbers.
 */
using UnityEngine;
using GameAnalyticsSDK;


public enum AdNetworkQueueType{
	RoundRobin = 1 , 
	Priority = 2 
};


public enum AdmobBannerSize
{
	Banner = 1,
	MediumRectangle = 2,
	IABBanner = 3,
	Leaderboard = 4,
	SmartBanner = 5
};



public enum AdNetworkTypeBanner
{
	ADMOBBANNER = 28
};

public enum Analytics {
  NoAnalytics=0 ,  
  Google=16,    
  Flurry = 17 

}

public enum CAAnalytics {
	FireBaseAnalytics = 1 ,
	GoogleAnalytics = 2 ,
	FlurryAnalytics = 3 
} ;

public enum Platform
{
	Google = 41,
	Apple = 42,
	Amazon = 43
}


/// <summary>
/// Has no explicit values, so members are numbered from 0: Consumable is 0 and NonConsumable is 1.
/// </summary>
public enum ProductType
{
	Consumable,
	NonConsumable
}
