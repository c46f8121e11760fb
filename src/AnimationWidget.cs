using UnityEngine;

// This script plays a named animation on the character's animator
public class AnimationWidget : MonoBehaviour {

  public Animator conditionsAnimator;

  public void animateCharacter(string animation)
  {
    if (conditionsAnimator != null && !string.IsNullOrEmpty(animation))
    {
      conditionsAnimator.Play(animation);
    }
  }
}
