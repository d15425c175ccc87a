/*
 * Extends the ad provider contract with a way to assign an array of ad IDs to one ProviderParams
 * key.
 */
using UnityEngine;
using LitJson;
using ChartboostSDK;
using AdmobAdLib;

namespace FenveFen
{
	public interface IHomeAdsProvider : IAdProvider
	{
		void SetHomeAdsIDs (ProviderParams param, string[] ids);
	}
}
