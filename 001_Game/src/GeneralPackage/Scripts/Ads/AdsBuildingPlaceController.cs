using System;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common.Extensions;
using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
	public class AdsBuildingPlaceController : Singleton<AdsBuildingPlaceController>
	{
		[SerializeField, Range(0f, 1f)] private float _minLeftToBuildPercent;
		[SerializeField, Range(0f, 1f)] private float _maxLeftToBuildPercent;

		[SerializeField] private Transform _dummyAdsButton;

		private AdsButtonLogic _adsButtonLogic;
		private BuildingPlace _buildingPlace;

		public void Init()
		{
		}

		public void TryShowAdsButton(BuildingPlace buildingPlace)
		{
		}

		private void Update()
		{
		}

		private void OnDestroy()
		{
		}

		private bool CanBuildingPlaceShowButton(BuildingPlace buildingPlace)
		{
			return false;
		}

		private void OnBuildingProgressChanged()
		{
		}

		private void OnAdsComplete()
		{
		}

		private bool CanShowAdsButton()
		{
			return false;
		}
	}
}
