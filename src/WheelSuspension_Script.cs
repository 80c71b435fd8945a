/*
 * Pushes one shared set of suspension settings onto four wheel colliders every frame, so values
 * edited on this component override whatever the colliders were set to. The front pair gets
 * springForceFront and the rear pair gets springForceRear, while radius, travel and damper are the
 * same for all four. All four wheel fields must be assigned, or Update throws each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelSuspension_Script : MonoBehaviour
{
	/// <summary>
	/// Defaults are a 0.33 wheel radius, 0.1 suspension travel and a damper of 50, with front
	/// springs stiffer than rear (8500 against 5500); values stored in the inspector replace these
	/// when the component is deserialized.
	/// </summary>
	public WheelSuspension_Script()
	{
		this.wheelRadius = 0.33f;
		this.springLength = 0.1f;
		this.damperForce = 50;
		this.springForceFront = 8500;
		this.springForceRear = 5500;
	}

	public virtual void Update()
	{
		this.FrontLeftWheel.radius = this.wheelRadius;
		this.FrontLeftWheel.suspensionDistance = this.springLength;
		// JointSpring is a struct, so the property returns a copy; the copy is changed and then
		// written back, otherwise the edit would be lost.
		JointSpring suspensionSpring = this.FrontLeftWheel.suspensionSpring;
		suspensionSpring.spring = this.springForceFront;
		this.FrontLeftWheel.suspensionSpring = suspensionSpring;
		// Reading the spring again after the write keeps the new spring value when only the damper
		// is changed.
		JointSpring suspensionSpring2 = this.FrontLeftWheel.suspensionSpring;
		suspensionSpring2.damper = this.damperForce;
		this.FrontLeftWheel.suspensionSpring = suspensionSpring2;
		this.FrontRightWheel.radius = this.wheelRadius;
		this.FrontRightWheel.suspensionDistance = this.springLength;
		JointSpring suspensionSpring3 = this.FrontRightWheel.suspensionSpring;
		suspensionSpring3.spring = this.springForceFront;
		this.FrontRightWheel.suspensionSpring = suspensionSpring3;
		JointSpring suspensionSpring4 = this.FrontRightWheel.suspensionSpring;
		suspensionSpring4.damper = this.damperForce;
		this.FrontRightWheel.suspensionSpring = suspensionSpring4;
		this.BackLeftWheel.radius = this.wheelRadius;
		this.BackLeftWheel.suspensionDistance = this.springLength;
		JointSpring suspensionSpring5 = this.BackLeftWheel.suspensionSpring;
		suspensionSpring5.spring = this.springForceRear;
		this.BackLeftWheel.suspensionSpring = suspensionSpring5;
		JointSpring suspensionSpring6 = this.BackLeftWheel.suspensionSpring;
		suspensionSpring6.damper = this.damperForce;
		this.BackLeftWheel.suspensionSpring = suspensionSpring6;
		this.BackRightWheel.radius = this.wheelRadius;
		this.BackRightWheel.suspensionDistance = this.springLength;
		JointSpring suspensionSpring7 = this.BackRightWheel.suspensionSpring;
		suspensionSpring7.spring = this.springForceRear;
		this.BackRightWheel.suspensionSpring = suspensionSpring7;
		JointSpring suspensionSpring8 = this.BackRightWheel.suspensionSpring;
		suspensionSpring8.damper = this.damperForce;
		this.BackRightWheel.suspensionSpring = suspensionSpring8;
	}

	public virtual void Main()
	{
	}

	public WheelCollider FrontLeftWheel;

	public WheelCollider FrontRightWheel;

	public WheelCollider BackLeftWheel;

	public WheelCollider BackRightWheel;

	public float wheelRadius;

	public float springLength;

	public float damperForce;

	public float springForceFront;

	public float springForceRear;
}
