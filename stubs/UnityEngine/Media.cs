// A plain stand-in for the Unity engine's sound and animation. Animator states live in an animator
// controller, a scene asset that is not here: a behaviour is placed on the state that a bool parameter
// turns on, entered when it turns true and left when it turns false.
using System.Collections.Generic;

namespace UnityEngine;

public class AudioSource : Behaviour
{
    public bool isPlaying { get; private set; }

    public override bool enabled
    {
        get => base.enabled;
        set
        {
            base.enabled = value;
            isPlaying &= value;
        }
    }

    public void Play() => isPlaying = enabled;

    public void Stop() => isPlaying = false;
}

public struct AnimatorStateInfo { }

public class StateMachineBehaviour
{
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

    public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}

public class Animator : Behaviour
{
    // The behaviour on the state of each bool parameter; the host places them.
    public Dictionary<string, StateMachineBehaviour> behaviours = new Dictionary<string, StateMachineBehaviour>();
    Dictionary<string, bool> parameters = new Dictionary<string, bool>();

    public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value;

    public void SetBool(string name, bool value)
    {
        bool was = GetBool(name);
        parameters[name] = value;
        // State callbacks run inside SetBool here; Unity runs them at its next animator update.
        if (was != value && behaviours.TryGetValue(name, out var behaviour))
        {
            if (value)
            {
                behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
            else
            {
                behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
            }
        }
    }
}
