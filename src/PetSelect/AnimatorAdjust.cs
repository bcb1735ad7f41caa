/*
 * Fires the Animator's "ToFly" trigger once every IntervalTime, measured with Tool.unscaledTime,
 * and restarts that timer each time the component is enabled.
 */
using UnityEngine;

namespace PetSelect
{
    public class AnimatorAdjust : MonoBehaviour
    {
        private Animator _animator;
        private float LastTime;

        [SerializeField]
        private float IntervalTime;

        public AnimatorAdjust()
        {
        }

        private void Awake()
        {
            _animator = GetComponent<Animator>();
        }

        private void OnEnable()
        {
            // Resetting here makes the first trigger after each enable wait a full interval.
            LastTime = Tool.unscaledTime;
        }

        private void Update()
        {
            if (Tool.unscaledTime - LastTime >= IntervalTime)
            {
                LastTime = Tool.unscaledTime;
                _animator.SetTrigger("ToFly");
            }
        }
    }
}
