namespace OBTAVEL.ADS
{
	using UnityEngine;

	/// <summary>
	/// Базовый класс компонента расположения UI на сцене в зависимости от позиции
	/// Автоматически синхронизирует позицию UI с рекламным банером
	/// Может быть расширен для оповещения других подсистем о изменении конфигурации рекламного банера
	/// </summary>
	public abstract class BannerListener : MonoBehaviour
	{
		/// <summary>
		/// Обновить UI в соответствии с размерами и позицией баннера
		/// </summary>
		[ContextMenu("UpdateBanner")]
		protected void UpdateBannerPanel()
		{
			BannerUpdated(ManagerGoogle.GetBannerSizeInPX(), GetAnchor(ManagerGoogle.GetAdPos()));
		}

		/// <summary>
		/// Обработчик, вызываемый при изменении размеров или позиции баннера
		/// </summary>
		/// <param name="sz">Размер баннера в пикселах</param>
		/// <param name="anchor">Позиция баннера</param>
		protected virtual void BannerUpdated(Vector2 sz, Vector2 anchor)
		{
		}

		/// <summary>
		/// Обработчик активации компонента
		/// </summary>
		protected virtual void OnEnable()
		{
			// Syncs at once, so the layout matches the current banner without waiting for an
			// event.
			UpdateBannerPanel();
			ManagerGoogle.OnAdsEnabled += OnAdsEnabledChanged;
			AdsInterop.OnHideBannerAd += UpdateBannerPanel;
			AdsInterop.OnShowBannerAd += OnShowBanner;
			AdsInterop.OnRefreshBannerAd += OnRefreshBanner;
		}

		/// <summary>
		/// Обработчик деактивации компонента
		/// </summary>
		protected virtual void OnDisable()
		{
			// Unsubscribes exactly what OnEnable added; the events are static, so a leftover
			// handler would keep calling a disabled or destroyed component.
			ManagerGoogle.OnAdsEnabled -= OnAdsEnabledChanged;
			AdsInterop.OnHideBannerAd -= UpdateBannerPanel;
			AdsInterop.OnShowBannerAd -= OnShowBanner;
			AdsInterop.OnRefreshBannerAd -= OnRefreshBanner;
		}

		/// <summary>
		/// Event arguments are ignored; size and position are always reread from ManagerGoogle.
		/// </summary>
		private void OnAdsEnabledChanged(bool param)
		{
			UpdateBannerPanel();
		}

		private void OnShowBanner(bool show_instantly)
		{
			UpdateBannerPanel();
		}

		private void OnRefreshBanner(AdPosition pos, AdSize size)
		{
			UpdateBannerPanel();
		}

		/// <summary>
		/// Maps a banner position to a normalized screen anchor: x 0, 0.5, 1 for left, center,
		/// right; y 0, 0.5, 1 for bottom, center, top. Any unlisted position yields (0, 0).
		/// </summary>
		private Vector2 GetAnchor(AdPosition ad_position)
		{
			Vector2 anchor = Vector2.zero;
			switch (ad_position)
			{
				case (AdPosition.Top):
					anchor.y = 1f;
					anchor.x = 0.5f;
					break;
				case (AdPosition.TopLeft):
					anchor.y = 1f;
					anchor.x = 0f;
					break;
				case (AdPosition.TopRight):
					anchor.y = 1f;
					anchor.x = 1f;
					break;
				case (AdPosition.Bottom):
					anchor.y = 0f;
					anchor.x = 0.5f;
					break;
				case (AdPosition.BottomLeft):
					anchor.y = 0f;
					anchor.x = 0f;
					break;
				case (AdPosition.BottomRight):
					anchor.y = 0f;
					anchor.x = 1f;
					break;
				case (AdPosition.Center):
					anchor.y = 0.5f;
					anchor.x = 0.5f;
					break;
				case (AdPosition.CenterLeft):
					anchor.y = 0.5f;
					anchor.x = 0f;
					break;
				case (AdPosition.CenterRight):
					anchor.y = 0.5f;
					anchor.x = 1f;
					break;
			}
			return anchor;
		}
	}
}
