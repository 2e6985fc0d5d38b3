/*
 * Moves an obstacle back and forth without end using tweens, in one of four modes picked by
 * anmType. Start sets up the first motion and schedules close. close reverses the tween and
 * schedules open, and open plays it forward and schedules close, so the two keep calling each
 * other through Invoke. A collision with a car-tagged object stops modes 01 to 03.
 */
using UnityEngine;

public class mechanic_anm : MonoBehaviour
{
	public enum anm_type
	{
		mechanic_01,
		mechanic_02,
		mechanic_03,
		mechanic_04
	}

	public anm_type anmType;

	public TweenPosition tp;

	public TweenRotation tr;

	/// <summary>
	/// Slide end points in local space: Y in mode 03 and Z in mode 01.
	/// </summary>
	public float startPos_y;

	public float stopPos_y;

	/// <summary>
	/// Delays in seconds before open and before close. Only the rotating modes 02 and 04 use them;
	/// modes 01 and 03 use fixed delays.
	/// </summary>
	public float openTime;

	public float closeTime;

	private void Start()
	{
		if (this.anmType == anm_type.mechanic_03)
		{
			this.tp.ResetToBeginning();
			// Mode 03 slides local Y over 1 s, keeping the current X and Z; close follows after 6
			// s.
			this.tp.from = new Vector3(base.transform.localPosition.x, this.startPos_y, base.transform.localPosition.z);
			this.tp.to = new Vector3(base.transform.localPosition.x, this.stopPos_y, base.transform.localPosition.z);
			this.tp.duration = 1f;
			base.Invoke("close", 6f);
		}
		else if (this.anmType == anm_type.mechanic_02)
		{
			this.tr.ResetToBeginning();
			// Mode 02 tilts about X from 0 to -90 degrees with Z held at 270, over 2 s.
			this.tr.from = new Vector3(0f, 0f, 270f);
			this.tr.to = new Vector3(-90f, 0f, 270f);
			this.tr.duration = 2f;
			base.Invoke("close", this.closeTime);
		}
		else if (this.anmType == anm_type.mechanic_01)
		{
			this.tp.ResetToBeginning();
			// Mode 01 slides local Z over 3 s, and close first runs after 10 s.
			this.tp.from = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, this.startPos_y);
			this.tp.to = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, this.stopPos_y);
			this.tp.duration = 3f;
			base.Invoke("close", 10f);
		}
		else if (this.anmType == anm_type.mechanic_04)
		{
			// Mode 04 turns about Z from 31 to 0 degrees. It is the only mode that Start plays
			// with PlayForward, and it keeps the tween's own duration.
			this.tr.ResetToBeginning();
			this.tr.from = new Vector3(0f, 0f, 31f);
			this.tr.to = new Vector3(0f, 0f, 0f);
			this.tr.PlayForward();
			base.Invoke("close", this.closeTime);
		}
	}

	private void open()
	{
		if (this.anmType == anm_type.mechanic_03)
		{
			this.tp.ResetToBeginning();
			// Reuses the X and Z already stored in the tween, so only Y changes between cycles.
			this.tp.from = new Vector3(this.tp.from.x, this.startPos_y, this.tp.from.z);
			this.tp.to = new Vector3(this.tp.from.x, this.stopPos_y, this.tp.from.z);
			this.tp.PlayForward();
			base.Invoke("close", 6f);
		}
		else if (this.anmType == anm_type.mechanic_02)
		{
			this.tr.ResetToBeginning();
			this.tr.from = new Vector3(0f, this.tr.from.y, this.tr.from.z);
			this.tr.to = new Vector3(-90f, this.tr.from.y, this.tr.from.z);
			this.tr.PlayForward();
			base.Invoke("close", this.closeTime);
		}
		else if (this.anmType == anm_type.mechanic_01)
		{
			this.tp.ResetToBeginning();
			this.tp.from = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, this.startPos_y);
			this.tp.to = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, this.stopPos_y);
			this.tp.PlayForward();
			base.Invoke("close", 10f);
		}
		else if (this.anmType == anm_type.mechanic_04)
		{
			this.tr.ResetToBeginning();
			this.tr.from = new Vector3(0f, 0f, 31f);
			this.tr.to = new Vector3(0f, 0f, 0f);
			this.tr.PlayForward();
			base.Invoke("close", this.closeTime);
		}
	}

	/// <summary>
	/// The mirror of open: it swaps from and to so the obstacle returns, then schedules open.
	/// </summary>
	private void close()
	{
		if (this.anmType == anm_type.mechanic_03)
		{
			this.tp.ResetToBeginning();
			this.tp.from = new Vector3(this.tp.from.x, this.stopPos_y, this.tp.from.z);
			this.tp.to = new Vector3(this.tp.from.x, this.startPos_y, this.tp.from.z);
			this.tp.PlayForward();
			base.Invoke("open", 6f);
		}
		else if (this.anmType == anm_type.mechanic_02)
		{
			this.tr.ResetToBeginning();
			this.tr.from = new Vector3(-90f, this.tr.from.y, 270f);
			this.tr.to = new Vector3(0f, this.tr.from.y, 270f);
			this.tr.PlayForward();
			base.Invoke("open", this.openTime);
		}
		else if (this.anmType == anm_type.mechanic_01)
		{
			this.tp.ResetToBeginning();
			this.tp.from = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, this.stopPos_y);
			this.tp.to = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y, this.startPos_y);
			this.tp.PlayForward();
			base.Invoke("open", 10f);
		}
		else if (this.anmType == anm_type.mechanic_04)
		{
			this.tr.ResetToBeginning();
			this.tr.from = new Vector3(0f, 0f, 0f);
			this.tr.to = new Vector3(0f, 0f, 31f);
			this.tr.PlayForward();
			base.Invoke("open", this.openTime);
		}
	}

	/// <summary>
	/// Disabling the tween freezes it where it stands, and CancelInvoke drops the pending open or
	/// close, which ends the cycle. Mode 04 is not handled here and keeps cycling.
	/// </summary>
	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "car")
		{
			if (this.anmType == anm_type.mechanic_03)
			{
				this.tp.enabled = false;
				base.CancelInvoke();
			}
			else if (this.anmType == anm_type.mechanic_02)
			{
				this.tr.enabled = false;
				base.CancelInvoke();
			}
			else if (this.anmType == anm_type.mechanic_01)
			{
				this.tp.enabled = false;
				base.CancelInvoke();
			}
		}
	}
}
