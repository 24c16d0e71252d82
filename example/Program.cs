// Does the host's part: BepInEx loads the plug-in, the game builds its body catalog, then runs each skill's state on the body.
using System;
using EntityStates;
using R2API;
using RoR2;
using RoR2.Skills;
using UnityEngine;
using UnityEngine.Networking;

new GameObject("BepInEx_Manager").AddComponent<Maniac.Maniac>().Awake();
BodyCatalog.Init();

foreach (SurvivorDef survivor in SurvivorAPI.SurvivorDefinitions)
{
    GameObject bodyPrefab = BodyCatalog.GetBodyPrefab(BodyCatalog.FindBodyIndex(survivor.bodyPrefab.name));
    CharacterBody body = bodyPrefab.GetComponent<CharacterBody>();
    Console.WriteLine($"{bodyPrefab.name}: {body.baseNameToken}{survivor.descriptionToken}");
    Console.WriteLine($"health {body.baseMaxHealth} (+{body.levelMaxHealth}/level), regen {body.baseRegen} (+{body.levelRegen}), armor {body.baseArmor}, "
        + $"damage {body.baseDamage} (+{body.levelDamage}), crit {body.baseCrit}% (+{body.levelCrit}), attack speed {body.baseAttackSpeed}, "
        + $"move speed {body.baseMoveSpeed}, jump {body.baseJumpPower}, pod {body.preferredPodPrefab.name}");

    bodyPrefab.GetComponent<NetworkIdentity>().hasAuthority = true;
    EntityStateMachine machine = bodyPrefab.GetComponent<EntityStateMachine>();
    SkillLocator skillLocator = bodyPrefab.GetComponent<SkillLocator>();
    foreach (GenericSkill slot in new[] { skillLocator.primary, skillLocator.secondary, skillLocator.utility, skillLocator.special })
    {
        SkillDef skill = slot.skillFamily.defaultSkillDef;
        BulletAttack.fired.Clear();
        machine.SetState((EntityState)Activator.CreateInstance(skill.activationState.stateType));
        int ticks = 0;
        for (; machine.state.GetType() != machine.mainStateType.stateType; ticks++)
        {
            machine.FixedUpdate();
        }
        Console.WriteLine($"\n{skill.skillNameToken} ({skill.skillName}, {skill.activationState.stateType}): back to main after {ticks} ticks ({ticks * Time.fixedDeltaTime:0.00} s)");
        foreach (BulletAttack attack in BulletAttack.fired)
        {
            Console.WriteLine($"  fired {attack.bulletCount} bullet(s), damage {attack.damage}, spread {attack.minSpread} to {attack.maxSpread}, range {attack.maxDistance}, aim ({attack.aimVector.x}, {attack.aimVector.y}, {attack.aimVector.z}), crit {attack.isCrit}");
        }
    }
}
