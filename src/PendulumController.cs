/*
 * Makes sure Pendulum has an Animation playing PendelAnim under the name "Pendulum",
 * automatically, in step with physics and even off-screen. It adds the component or only the
 * missing settings, then sets the clip's speed to PendelSpeed.
 */
using UnityEngine;

public class PendulumController : MonoBehaviour {

		public	GameObject Pendulum;
		public	AnimationClip PendelAnim;
		public 	float	PendelSpeed = 1;
		
	
	void Start () {
		
        if (!Pendulum.transform.GetComponent<Animation>()){ // we create the components if needed
			Pendulum.AddComponent<Animation>();
			Pendulum.animation.AddClip(PendelAnim, "Pendulum");
			Pendulum.animation.playAutomatically = true;
            Pendulum.animation.animatePhysics = true;
            Pendulum.animation.cullingType = AnimationCullingType.AlwaysAnimate;
			Pendulum.animation.Play("Pendulum");
		} else {
			if(!Pendulum.animation.GetClip("Pendulum")){
				Pendulum.animation.AddClip(PendelAnim, "Pendulum");
			}
			
			if(!Pendulum.animation.playAutomatically){
				Pendulum.animation.playAutomatically = true;
			}
				
			if(!Pendulum.animation.animatePhysics){
				Pendulum.animation.animatePhysics = true;
			}
			
			if(Pendulum.animation.cullingType != AnimationCullingType.AlwaysAnimate){
				Pendulum.animation.cullingType = AnimationCullingType.AlwaysAnimate;
			}
			
			// If another clip is already playing, it keeps running rather than being replaced by
			// "Pendulum".
			if(!Pendulum.animation.isPlaying) {
				Pendulum.animation.Play("Pendulum");
			}
		}
		Pendulum.animation["Pendulum"].speed = PendelSpeed;
	}
}
