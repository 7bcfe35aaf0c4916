/*
 * Offers one rewarded-ad button over a building place whose remaining cost lies in a configured
 * range, and buys the rest of that place when the video is watched. Places ask through
 * TryShowAdsButton; the controller keeps at most one, listens to its progress, and lets it go once
 * it stops qualifying. Update moves the button dummy onto the held place every frame and ticks the
 * button logic, which reads CanShowAdsButton to decide whether to show.
 */
using System;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common.Extensions;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.UI;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
	public class AdsBuildingPlaceController : Singleton<AdsBuildingPlaceController>
	{
		/// <summary>
		/// Both bounds are shares of the place's cost still unpaid, from 0 to 1, and both are
		/// inclusive.
		/// </summary>
		[SerializeField, Range(0f, 1f)] private float _minLeftToBuildPercent;
		[SerializeField, Range(0f, 1f)] private float _maxLeftToBuildPercent;

		[SerializeField] private Transform _dummyAdsButton;

		private AdsButtonLogic _adsButtonLogic;
		private BuildingPlace _buildingPlace;

		public void Init()
		{
			// One ad button, on the controller's dummy, which follows the place that holds it.
			_adsButtonLogic = new AdsButtonLogic();
			_adsButtonLogic.Init(UIFactory.Instance.CreateAdsButton(_dummyAdsButton, out _), OnAdsComplete, null,
				CanShowAdsButton, "building_place", "building_place", "building_place", 0);
		}

		/// <summary>
		/// A place that qualifies takes the button from one that no longer does.
		/// </summary>
		public void TryShowAdsButton(BuildingPlace buildingPlace)
		{
			// A place already held is ignored, and while the held place still qualifies no other
			// place can take the button.
			if (buildingPlace == _buildingPlace || CanShowAdsButton() || !CanBuildingPlaceShowButton(buildingPlace))
				return;

			if (_buildingPlace != null)
				_buildingPlace.OnProgressChanged -= OnBuildingProgressChanged;

			_buildingPlace = buildingPlace;
			_buildingPlace.OnProgressChanged += OnBuildingProgressChanged;
		}

		private void Update()
		{
			if (_buildingPlace != null)
				_dummyAdsButton.position = _buildingPlace.AdsButtonDummy.position;

			_adsButtonLogic?.DoUpdate(Time.deltaTime);
		}

		private void OnDestroy()
		{
			if (_buildingPlace != null)
				_buildingPlace.OnProgressChanged -= OnBuildingProgressChanged;
		}

		/// <summary>
		/// The place offers its ad and has between the min and max share of its cost left to pay.
		/// </summary>
		private bool CanBuildingPlaceShowButton(BuildingPlace buildingPlace)
		{
			// With a min of 0.2 and a max of 0.6, a place with 0.5 left qualifies, while one with
			// 0.1 or 0.7 left does not.
			return buildingPlace.CanShowAdsButton()
				&& buildingPlace.LeftToBuildNormalValue >= _minLeftToBuildPercent
				&& buildingPlace.LeftToBuildNormalValue <= _maxLeftToBuildPercent;
		}

		/// <summary>
		/// A place paid past the share the button allows lets it go.
		/// </summary>
		private void OnBuildingProgressChanged()
		{
			if (_buildingPlace == null || CanBuildingPlaceShowButton(_buildingPlace))
				return;

			// Unsubscribing before clearing the reference keeps the released place from calling
			// back into this controller.
			_buildingPlace.OnProgressChanged -= OnBuildingProgressChanged;
			_buildingPlace = null;
		}

		/// <summary>
		/// The watched video buys the rest of the place, and its building stands.
		/// </summary>
		private void OnAdsComplete()
		{
			if (_buildingPlace == null)
				return;

			BuyManager.TryForceBuy(_buildingPlace.Asset);
			// Raising the progress event after the buy lets OnBuildingProgressChanged release the
			// place once it no longer qualifies.
			_buildingPlace.OnProgressChanged?.Invoke();
		}

		private bool CanShowAdsButton()
		{
			return _buildingPlace != null && CanBuildingPlaceShowButton(_buildingPlace);
		}
	}
}
