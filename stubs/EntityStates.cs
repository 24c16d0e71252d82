// Stand-in for the game's entity states and the state machine that runs them.
// No animation, aim mode or networking: whether a state has authority is the host's to set on the body.
using System;
using EntityStates;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

namespace EntityStates
{
    public enum InterruptPriority { Any, Skill }

    public struct SerializableEntityStateType
    {
        public SerializableEntityStateType(Type stateType)
        {
            this.stateType = stateType;
        }

        public Type stateType { get; }
    }

    public class EntityState
    {
        public EntityStateMachine outer { get; internal set; }

        protected float fixedAge;

        protected GameObject gameObject => outer.gameObject;

        protected CharacterBody characterBody => gameObject.GetComponent<CharacterBody>();

        protected bool isAuthority => gameObject.GetComponent<NetworkIdentity>().hasAuthority;

        public virtual void OnEnter() { }

        public virtual void OnExit() { }

        public virtual void FixedUpdate()
        {
            fixedAge += Time.fixedDeltaTime;
        }

        public virtual InterruptPriority GetMinimumInterruptPriority() => InterruptPriority.Any;

        protected void PlayAnimation(string layerName, string animationStateName, string playbackRateParam, float duration) { }
    }

    public class BaseState : EntityState
    {
        private static readonly System.Random random = new System.Random();

        protected float attackSpeedStat, damageStat, critStat;

        public override void OnEnter()
        {
            base.OnEnter();
            damageStat = characterBody.damage;
            attackSpeedStat = characterBody.attackSpeed;
            critStat = characterBody.crit;
        }

        // The body aims straight ahead from where it stands.
        protected Ray GetAimRay() => new Ray(new Vector3(), new Vector3(0f, 0f, 1f));

        protected void StartAimMode(Ray aimRay, float duration, bool snap) { }

        protected bool RollCrit() => random.NextDouble() * 100.0 < critStat;
    }

    public class Idle : EntityState { }
}

namespace EntityStates.Huntress
{
    // The Huntress's short blink, without movement as there is no physics: it ends by itself.
    public class MiniBlinkState : BaseState
    {
        public static float duration = 0.3f;

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (fixedAge >= duration && isAuthority)
            {
                outer.SetNextStateToMain();
            }
        }
    }
}

namespace EntityStates.ScavMonster
{
    public class FireEnergyCannon : BaseState
    {
        public static string sound;
    }
}

namespace RoR2
{
    public class EntityStateMachine : MonoBehaviour
    {
        public SerializableEntityStateType mainStateType;

        public EntityState state { get; private set; }

        public void SetState(EntityState newState)
        {
            state?.OnExit();
            state = newState;
            newState.outer = this;
            newState.OnEnter();
        }

        public void SetNextStateToMain() => SetState((EntityState)Activator.CreateInstance(mainStateType.stateType));

        public void FixedUpdate() => state.FixedUpdate();
    }
}
