// Stand-in for Risk of Rain 2's own types that the mod uses: bodies, skills, the body catalog and bullet attacks.
// No physics, sound or networking.
#pragma warning disable CS0169, CS0649 // private fields that Unity's serializer and the mods set by reflection
using System;
using System.Collections.Generic;
using EntityStates;
using R2API.Utils;
using RoR2.Skills;
using UnityEngine;
using UnityEngine.Networking;

namespace RoR2
{
    // A body at level 1 with no items: its stats are its base stats, and at rest its spread does not bloom.
    public class CharacterBody : MonoBehaviour
    {
        public string baseNameToken;
        public GameObject preferredPodPrefab;
        public float baseMaxHealth, levelMaxHealth, baseRegen, levelRegen, baseArmor, baseMoveSpeed, baseJumpPower;
        public float baseDamage, levelDamage, baseAttackSpeed, baseCrit, levelCrit;

        public float damage => baseDamage;
        public float attackSpeed => baseAttackSpeed;
        public float crit => baseCrit;
        public float spreadBloomAngle => 0f;
    }

    public class ModelLocator : MonoBehaviour
    {
        public Transform modelBaseTransform;
    }

    public class SkillLocator : MonoBehaviour
    {
        public GenericSkill primary, secondary, utility, special;
        private GenericSkill[] allSkills;
    }

    public class GenericSkill : MonoBehaviour
    {
        private SkillFamily _skillFamily;

        public SkillFamily skillFamily => _skillFamily;
    }

    public class SurvivorDef
    {
        public GameObject bodyPrefab, displayPrefab;
        public string name, descriptionToken, unlockableName;
        public Color primaryColor;
    }

    public static class ViewablesCatalog
    {
        public class Node
        {
            public Node(string name, bool isFolder, Node parent) { }
        }
    }

    public struct LayerIndex
    {
        public static readonly LayerIndex world = new LayerIndex();

        public LayerMask mask { get; }
    }

    public static class Util
    {
        // No sound: nothing plays, so no sound id.
        public static uint PlayScaledSound(string soundString, GameObject gameObject, float rate) => 0;
    }

    // Fire() casts no rays, as there is no physics: it records the attack as fired.
    public class BulletAttack
    {
        public static readonly List<BulletAttack> fired = new List<BulletAttack>();

        public GameObject owner, weapon, tracerEffectPrefab, hitEffectPrefab;
        public Vector3 origin, aimVector;
        public float minSpread, maxSpread, procCoefficient, damage, force, maxDistance;
        public uint bulletCount;
        public FalloffModel falloffModel;
        public bool isCrit, HitEffectNormal, smartCollision;
        public LayerMask stopperMask;

        public enum FalloffModel { DefaultBullet }

        public void Fire() => fired.Add(this);
    }

    public static class BodyCatalog
    {
        private static GameObject[] bodyPrefabs = new GameObject[0];

        public static event Action<List<GameObject>> getAdditionalEntries;

        // The game calls it once, through the mods' On.RoR2.BodyCatalog.Init hooks.
        public static void Init() => On.RoR2.BodyCatalog.Run(() =>
        {
            List<GameObject> entries = new List<GameObject>();
            getAdditionalEntries?.Invoke(entries);
            bodyPrefabs = entries.ToArray();
        });

        public static int FindBodyIndex(string bodyName) => Array.FindIndex(bodyPrefabs, body => body.name == bodyName);

        public static GameObject GetBodyPrefab(int bodyIndex) => bodyPrefabs[bodyIndex];

        // A body prefab of the game's as Resources gives it: the body and its model, a state machine and four skills with blank icons.
        internal static GameObject LoadBodyPrefab(string name)
        {
            GameObject body = new GameObject(name);
            GameObject model = new GameObject("mdl" + name);
            body.children.Add(model);
            body.AddComponent<CharacterBody>();
            body.AddComponent<NetworkIdentity>();
            body.AddComponent<ModelLocator>().modelBaseTransform = model.transform;
            body.AddComponent<EntityStateMachine>().mainStateType = new SerializableEntityStateType(typeof(Idle));
            SkillLocator skillLocator = body.AddComponent<SkillLocator>();
            GenericSkill[] skills = new GenericSkill[4];
            for (int i = 0; i < skills.Length; i++)
            {
                SkillDef skillDef = ScriptableObject.CreateInstance<SkillDef>();
                skillDef.icon = new Sprite();
                SkillFamily family = ScriptableObject.CreateInstance<SkillFamily>();
                family.variants = new[] { new SkillFamily.Variant { skillDef = skillDef } };
                skills[i] = body.AddComponent<GenericSkill>();
                skills[i].SetFieldValue("_skillFamily", family);
            }
            skillLocator.primary = skills[0];
            skillLocator.secondary = skills[1];
            skillLocator.utility = skills[2];
            skillLocator.special = skills[3];
            return body;
        }
    }
}

namespace RoR2.Skills
{
    public class SkillDef : ScriptableObject
    {
        public SerializableEntityStateType activationState;
        public string activationStateMachineName, skillName, skillNameToken, skillDescriptionToken;
        public Sprite icon;
        public InterruptPriority interruptPriority;
        public int baseMaxStock, rechargeStock, requiredStock, stockToConsume;
        public float baseRechargeInterval, shootDelay;
        public bool beginSkillCooldownOnSkillEnd, canceledFromSprinting, fullRestockOnAssign, isBullets, isCombatSkill, mustKeyPress, noSprint;
    }

    public class SkillFamily : ScriptableObject
    {
        public Variant[] variants;

        public SkillDef defaultSkillDef => variants[0].skillDef;

        public struct Variant
        {
            public SkillDef skillDef;
            public string unlockableName;
            public ViewablesCatalog.Node viewableNode;
        }
    }
}
