using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CnControls
{
	/// <summary>
	/// The on-screen stick. Its offset from the base over MovementRange gives the two axes, inside
	/// the unit circle; while it is off centre the hero moves and faces that way.
	/// </summary>
	public class SimpleJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
	{
		public static VirtualAxis HorizintalAxis = new VirtualAxis();
		public static VirtualAxis VerticalAxis = new VirtualAxis();

		public float MovementRange = 50f;
		public ControlMovementDirection JoystickMoveAxis = ControlMovementDirection.Both;
		/// <summary>
		/// The base follows a finger that goes past the movement range.
		/// </summary>
		public bool MoveBase;
		/// <summary>
		/// The base jumps to where the finger touches.
		/// </summary>
		public bool SnapsToFinger;
		public RectTransform JoystickBase;
		public RectTransform Stick;
		public Image[] JoystickImages;

		public static SimpleJoystick Instance { get; private set; }

		private Vector3 baseRest;

		private void Awake()
		{
			if (!Instance)
			{
				Instance = this;
			}
			baseRest = JoystickBase.localPosition;
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			if (SnapsToFinger)
			{
				JoystickBase.position = eventData.position;
			}
			OnDrag(eventData);
		}

		public void OnDrag(PointerEventData eventData)
		{
			Vector2 offset = eventData.position - (Vector2)JoystickBase.position;
			if ((JoystickMoveAxis & ControlMovementDirection.Horizontal) == 0) offset.x = 0;
			if ((JoystickMoveAxis & ControlMovementDirection.Vertical) == 0) offset.y = 0;

			float length = offset.magnitude;
			if (length > MovementRange)
			{
				if (MoveBase)
				{
					JoystickBase.position = (Vector2)JoystickBase.position + offset * ((length - MovementRange) / length);
				}
				offset = offset * (MovementRange / length);
			}
			Stick.position = (Vector2)JoystickBase.position + offset;

			HorizintalAxis.Value = offset.x / MovementRange;
			VerticalAxis.Value = offset.y / MovementRange;
			if (offset.x != 0 || offset.y != 0)
			{
				Hero.CurrentHero.Info.deltaMovement = new Vector2(HorizintalAxis.Value, VerticalAxis.Value);
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			// The base goes back to where it rests, as the finger may have moved it.
			JoystickBase.localPosition = baseRest;
			AxisValuesToNull();
		}

		/// <summary>
		/// Centres the stick; the hero keeps facing its last direction.
		/// </summary>
		public void AxisValuesToNull()
		{
			Stick.position = JoystickBase.position;
			HorizintalAxis.Value = 0;
			VerticalAxis.Value = 0;
		}

		public void SetVisible(bool visible)
		{
			foreach (Image image in JoystickImages)
			{
				image.enabled = visible;
			}
		}
	}
}
