/*
 * A Spine example component. Start subscribes to the skeleton's animation events and loops the run
 * animation on track 0. An event whose name equals footstepEventName only writes a debug log.
 */
using UnityEngine;
namespace Spine.Unity.Examples{
	/// <summary>
	/// When this component is added, Unity also adds a CharacterController to the object.
	/// </summary>
	[RequireComponent(typeof(CharacterController))]
	public class TestNinja : MonoBehaviour {
		[Header("Graphics")]
		public Transform graphicsRoot;

		#region Animation
		public SkeletonAnimation skeletonAnimation;
		/// <summary>
		/// dataField makes the inspector list the animations of the skeletonAnimation field.
		/// </summary>
		[SpineAnimation(dataField: "skeletonAnimation"), Header("Animation")]
		public string runName = "Run";
		[SpineAnimation(dataField: "skeletonAnimation")]
		public string idleName = "Idle";
		[SpineAnimation(dataField: "skeletonAnimation")]
		public string jumpName = "Jump";
		#endregion

		#region Events
		[SpineAnimation(dataField: "skeletonAnimation")]
		[SpineEvent]
		public string footstepEventName = "Footstep";
		#endregion
		#region MonoBehaviour
		void Awake () {
		}
		void Start(){
			skeletonAnimation.AnimationState.Event += HandleEvent;
			skeletonAnimation.AnimationState.SetAnimation(0, runName, true);
		}
		
		private void HandleEvent(TrackEntry trackEntry, Event e){
			if(e.Data.Name == footstepEventName) {
					Debug.Log ("Hieu Ung Khoi");
			}
		}

        void Update()
        {

        }
#endregion
    }
}
