/*
 * Pulls a physics ragdoll toward a second, animated copy of the skeleton each frame. In
 * LateUpdate, each listed bone in the first set gets a force toward its partner in the second set
 * (the field with the same name plus 2). Each bone used must carry a Rigidbody and have its
 * partner assigned. Most bones are pulled with a force that grows with the square of their
 * distance to the partner, while the head's pull is linear.
 */
using UnityEngine;

[System.Serializable]
public class forceraganimt3 : MonoBehaviour {

	public Transform hips;
	public Transform chest;
	public Transform neck;
	public Transform  head;
	public Transform  lShoulder;
	public Transform  lElbow;
	public Transform lHand;
	public Transform  RShoulder;
	public Transform  RElbow;
	public Transform RHand;
	public Transform  lThigh;
	public Transform  lKnee;
	public Transform lFoot;
	public Transform  RThigh;
	public Transform  RKnee;
	public Transform RFoot;

	public Transform  hips2;
	public Transform  chest2;
	public Transform  neck2;
	public Transform  head2;
	public Transform  lShoulder2;
	public Transform  lElbow2;
	public Transform lHand2;
	public Transform  RShoulder2;
	public Transform  RElbow2;
	public Transform RHand2;
	public Transform  lThigh2;
	public Transform  lKnee2;
	public Transform lFoot2;
	public Transform  RThigh2;
	public Transform  RKnee2;
	public Transform RFoot2;





	/// <summary>
	/// Overall strength of every pull force.
	/// </summary>
	public float someFactor = 500f;



	/// <summary>
	/// Runs after animation has posed the second skeleton, so the targets are this frame's pose.
	/// </summary>
	public void LateUpdate () {




		// The offset is scaled by its own length times 100, so force grows with distance squared:
		// a 0.1 m gap gives 0.1 * 10 * 500 = 500 N toward the target.
		float proportionalheight2 = (hips2.transform.position - hips.transform.position).magnitude *100;
		hips.GetComponent<Rigidbody>().AddForce( (hips2.transform.position - hips.transform.position  )*proportionalheight2 *someFactor , ForceMode.Force);

		
		float proportionalheight = (chest2.transform.position - chest.transform.position).magnitude *100;
		chest.GetComponent<Rigidbody>().AddForce((chest2.transform.position - chest.transform.position) *proportionalheight * someFactor, ForceMode.Force);
		
		// The head skips the distance factor, so a 0.1 m gap gives only 0.1 * 500 = 50 N, and a
		// small head error pulls harder than the same error on other bones.
		head.GetComponent<Rigidbody>().AddForce(	(head2.transform.position - head.transform.position)   * someFactor, ForceMode.Force);
		
		// The left and right shoulders, elbows, thighs and knees repeat the hips' quadratic pull.
		float proportionalheight3 = (lShoulder2.transform.position - lShoulder.transform.position).magnitude *100;
		lShoulder.GetComponent<Rigidbody>().AddForce(	(lShoulder2.transform.position - lShoulder.transform.position) * proportionalheight3 * someFactor, ForceMode.Force);
		
		float proportionalheight4= (lElbow2.transform.position - lElbow.transform.position).magnitude *100;
		lElbow.GetComponent<Rigidbody>().AddForce(	(lElbow2.transform.position - lElbow.transform.position)* proportionalheight4 * someFactor, ForceMode.Force);
		
		float proportionalheight5 = (RShoulder2.transform.position - RShoulder.transform.position).magnitude *100;
		RShoulder.GetComponent<Rigidbody>().AddForce( (RShoulder2.transform.position - RShoulder.transform.position)* proportionalheight5 * someFactor, ForceMode.Force);
		
		float proportionalheight6 = (RElbow2.transform.position - RElbow.transform.position).magnitude *100;
		RElbow.GetComponent<Rigidbody>().AddForce((RElbow2.transform.position - RElbow.transform.position) *proportionalheight6 *  someFactor, ForceMode.Force);
		
		float proportionalheight7 = (lThigh2.transform.position - lThigh.transform.position).magnitude *100;
		lThigh.GetComponent<Rigidbody>().AddForce( (lThigh2.transform.position - lThigh.transform.position)*proportionalheight7* someFactor, ForceMode.Force);
		
		float proportionalheight8 = (lKnee2.transform.position - lKnee.transform.position).magnitude *100;
		lKnee.GetComponent<Rigidbody>().AddForce( (lKnee2.transform.position - lKnee.transform.position)* proportionalheight8 *someFactor, ForceMode.Force);
		
		
		
		float proportionalheight9  = (RThigh2.transform.position - RThigh.transform.position).magnitude *100;
		RThigh.GetComponent<Rigidbody>().AddForce(	(RThigh2.transform.position - RThigh.transform.position) * proportionalheight9 * someFactor, ForceMode.Force);
		
		float proportionalheight10 = (RKnee2.transform.position - RKnee.transform.position).magnitude *100;
		RKnee.GetComponent<Rigidbody>().AddForce( (RKnee2.transform.position - RKnee.transform.position)*proportionalheight10* someFactor, ForceMode.Force);
	

	
	}
}
