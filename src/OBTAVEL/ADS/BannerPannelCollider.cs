/*
 * Places the required BoxCollider2D over the ad banner: the banner's pixel size and screen anchor
 * are turned into world units through the main camera, or any camera found if none is tagged main.
 */
namespace OBTAVEL.ADS
{
	using UnityEngine;

	/// <summary>
	/// Компонент расположения коллайдера на сцене в зависимости от позиции
	/// автоматически синхронизирует коллайдер с рекламным банером
	/// </summary>
	[RequireComponent(typeof(BoxCollider2D))]
	[AddComponentMenu("Physics 2D/Banner Collider 2D", 100)]
	public class BannerPannelCollider : BannerListener
	{
		private BoxCollider2D collider2d;
		private Camera mainCamera;

		public float margin = 0.2f;

		void Awake()
		{
			collider2d = GetComponent<BoxCollider2D>();
			mainCamera = Camera.main;
			if (!mainCamera)
			{
				mainCamera = GameObject.FindObjectOfType<Camera>();
			}
		}

		protected override void BannerUpdated(Vector2 sz, Vector2 anchor)
		{
			if (collider2d != null)
			{
				Vector2 _Size = Vector2.zero;
				Vector2 _Location = Vector2.zero;
				if (mainCamera)
				{
					Vector2 rsz = mainCamera.ScreenToWorldPoint(sz);
					Vector2 r0 = mainCamera.ScreenToWorldPoint(Vector2.zero);
					_Size = rsz - r0;
					_Location = new Vector2(Screen.width * anchor.x, Screen.height * anchor.y);
					_Location = mainCamera.ScreenToWorldPoint(_Location);
				}
				Vector2 _Offset = _Size * 0.5f;
				// Both axes grow by the height times margin; height 1 with margin 0.2 adds 0.2 to
				// each.
				_Size.x += _Size.y * margin;
				_Size.y += _Size.y * margin;
				collider2d.size = _Size;
				// Maps anchor 0, 0.5 and 1 to offset factors 1, 0 and -1, so the box extends
				// inward from its screen edge; Bottom (0.5, 0) keeps x centred and shifts y up by
				// half the height.
				anchor *= -2f;
				_Offset.x *= anchor.x + 1f;
				_Offset.y *= anchor.y + 1f;
				collider2d.offset = _Offset;
				transform.position = _Location;
			}
		}
	}
}
