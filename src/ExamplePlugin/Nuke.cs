/*
 * Defines the special skill's state. On entry the authority fires 150 bullets at five times the
 * damage stat, with smartCollision off and a range of 150 units. Once the duration scaled by
 * attack speed has passed, the machine returns to its main state. It has the same structure as the
 * Gazling and minigun states.
 */
using System.Security;
using System.Security.Permissions;
using BepInEx;
using RoR2;
using UnityEngine;
using R2API;
using R2API.Utils;
using EntityStates;
using UnityEngine.Networking;
using RoR2.Skills;

namespace nukem.EntityStates
{
    public class NUKE : BaseState
    {
        /// <summary>
        /// 0.5 s at an attack speed of 1, which is 0.25 s at the Maniac's base attack speed of 2.
        /// </summary>
        public float baseDuration = 0.5f;
        public GameObject effectPrefab = Resources.Load<GameObject>("prefabs/effects/impacteffects/Hitspark");
        public GameObject hitEffectPrefab = Resources.Load<GameObject>("prefabs/effects/impacteffects/meteorstrikeimpact");

        private float duration;

        public override void OnEnter()
        {
            base.OnEnter();
            this.duration = this.baseDuration / this.attackSpeedStat;

            Ray aimRay = base.GetAimRay();
            // Holds aim mode for 500 seconds, where the other two states use 2.
            base.StartAimMode(aimRay, 500f, false);
            base.PlayAnimation("Gesture, Override", "FireShotgun", "FireShotgun.playbackRate", this.duration * 1.1f);

            // Only the authority fires, so the 150 bullets are spawned once.
            if (base.isAuthority)
            {
                // At a damage stat of 11, each of the 150 bullets deals 5 × 11 = 55, or 8250 if
                // all hit. Range is 150 units, and only world geometry stops the bullets.
                new BulletAttack
                {
                    owner = base.gameObject,
                    weapon = base.gameObject,
                    origin = aimRay.origin,
                    aimVector = aimRay.direction,
                    minSpread = 500f,
                    maxSpread = base.characterBody.spreadBloomAngle,
                    bulletCount = 150U,
                    procCoefficient = 1f,
                    damage = 5f * this.damageStat,
                    force = 3f,
                    falloffModel = BulletAttack.FalloffModel.DefaultBullet,
                    hitEffectPrefab = this.hitEffectPrefab,
                    isCrit = base.RollCrit(),
                    HitEffectNormal = false,
                    stopperMask = LayerIndex.world.mask,
                    smartCollision = false,
                    maxDistance = 150f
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

            // After the scaled duration, the authority returns the machine to its main state.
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
