// Stand-in for UnityEngine.Animator: keeps its parameters (bools, floats, ints, triggers) and
// plays nothing. With no controller asset, the parameters it lists are the ones set so far.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HumanBodyBones { Hips = 0, LeftFoot = 5, RightFoot = 6, Spine = 7, Chest = 8, Neck = 9, Head = 10, LeftHand = 17, RightHand = 18 }

    public partial class RuntimeAnimatorController : Object { }

    public partial class AnimatorControllerParameter
    {
        public string name { get; set; }
    }

    public partial class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public int parameterCount => parameters.Count;
        public AnimatorControllerParameter GetParameter(int index) => new AnimatorControllerParameter { name = parameters.Keys.ElementAt(index) };

        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetTrigger(string name) => parameters[name] = true;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { }

        /// <summary>The bone's child object when the model has one of that name, else the animator's own transform.</summary>
        public Transform GetBoneTransform(HumanBodyBones bone) => transform.Find(bone.ToString()) ?? transform;
    }
}
