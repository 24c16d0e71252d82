/*
 * Defines the state that fires one hitscan heat shot each time it is entered. On entry it scales
 * its length by attack speed, aims, and plays a gesture and sound on every copy of the character.
 * Only the authority fires the BulletAttack. FixedUpdate waits out the scaled duration and then
 * returns the machine to its main state, so this duration limits how fast the shot can repeat. The
 * plugin's Skills method assigns this state to the primary slot.
 */
using System.Security;
using System.Security.Permissions;
using BepInEx;
using RoR2;
using UnityEngine;
using R2API;
using R2API.Utils;
using EntityStates;
using EntityStates.ScavMonster;
using UnityEngine.Networking;
using RoR2.Skills;

namespace HeatRay.EntityStates
{
    public class Gazling : BaseState
    {
        /// <summary>
        /// Seconds the state lasts at an attack speed of 1. OnEnter divides it by attackSpeedStat.
        /// </summary>
        public float baseDuration = 0.6f;
        public GameObject effectPrefab = Resources.Load<GameObject>("prefabs/effects/impacteffects/Hitspark");
        public GameObject hitEffectPrefab = Resources.Load<GameObject>("prefabs/effects/impacteffects/magmaorbexplosion");
        public GameObject tracerEffectPrefab = Resources.Load<GameObject>("prefabs/effects/tracers/tracerwisp");

        private float duration;

        public override void OnEnter()
        {
            base.OnEnter();
            // With baseDuration 0.6 and an attack speed of 2 (the Maniac's base), duration is 0.3
            // seconds. More attack speed shortens the state and so raises the fire rate.
            this.duration = this.baseDuration / this.attackSpeedStat;

            Ray aimRay = base.GetAimRay();
            // Keeps the character turned toward the aim direction for 2 seconds after the shot.
            base.StartAimMode(aimRay, 2f, false);
            base.PlayAnimation("Gesture, Override", "FireShotgun", "FireShotgun.playbackRate", this.duration * 1.1f);
            // Reuses the scavenger energy cannon sound, scaled by the same attack speed that
            // shortens the state.
            Util.PlayScaledSound(FireEnergyCannon.sound, base.gameObject, this.attackSpeedStat);

           

            // Only the authority spawns the bullet, so it is not fired once per client. The aim,
            // animation and sound above still run everywhere.
            if (base.isAuthority)
            {
                // Fires one bullet along the aim ray, with spread between 0 and the body's current
                // bloom. It deals twice the damage stat, for example 22 at a damage stat of 11.
                // Only world geometry stops it, within 300 units.
                new BulletAttack
                {
                    owner = base.gameObject,
                    weapon = base.gameObject,
                    origin = aimRay.origin,
                    aimVector = aimRay.direction,
                    minSpread = 0f,
                    maxSpread = base.characterBody.spreadBloomAngle,
                    bulletCount = 1U,
                    procCoefficient = 1f,
                    damage = 2f * this.damageStat,
                    force = 3f,
                    falloffModel = BulletAttack.FalloffModel.DefaultBullet,
                    tracerEffectPrefab = this.tracerEffectPrefab,
                    hitEffectPrefab = this.hitEffectPrefab,
                    isCrit = base.RollCrit(),
                    HitEffectNormal = false,
                    stopperMask = LayerIndex.world.mask,
                    smartCollision = true,
                    maxDistance = 300f
                }.Fire();
            }
        }




        public override void OnExit()
        {
            base.OnExit();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            
            // Both checks are needed: the state must have run its scaled duration, and only the
            // authority may drive the transition back to the main state.
            if (base.fixedAge >= this.duration && base.isAuthority)
            {
                this.outer.SetNextStateToMain();
                return;
            }


        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            // This is the behavior of the skill, this means that the skill can be interupted by anything stronger than an Ability
            return InterruptPriority.Skill;
        }
    }
}
