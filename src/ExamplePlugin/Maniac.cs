/*
 * Registers a playable survivor by cloning the Engineer body, stripping its skills and rebuilding
 * four skill slots. Each slot is backed by a new SkillFamily with one variant. Awake must create
 * the families before calling Skills, because Skills fills variant 0 of each family through the
 * SkillLocator. Awake then sets the body stats, adds the clone to the body catalog and registers
 * the SurvivorDef. Last, it hooks BodyCatalog.Init to set the display name once the catalog has
 * loaded. The four slots launch the states Gazling, minigun, the Huntress MiniBlinkState and NUKE.
 */
using System;
using System.Security;
using System.Security.Permissions;
using BepInEx;
using RoR2;
using UnityEngine;
using R2API;
using R2API.Utils;
using EntityStates;
using UnityEngine.Networking;
using System.Collections.Generic;
using RoR2.Skills;
using UnityEngine.Events;

namespace Maniac
{
    /// <summary>
    /// As a hard dependency, BepInEx will not load this plugin unless R2API is present.
    /// </summary>
    [BepInDependency(R2API.R2API.PluginGUID, BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin("com.theManiac.Maniac", "TheManiac", "1.0")]

    //All the APIs needed
    [R2APISubmoduleDependency(nameof(SurvivorAPI), nameof(LoadoutAPI), nameof(PrefabAPI), nameof(SkillAPI))]

    public class Maniac : BaseUnityPlugin
    {
        /// <summary>
        /// The cloned body prefab. Awake and Skills both edit it, and the catalog delegate captures
        /// it.
        /// </summary>
        public GameObject ManiacBody;

        public void Awake()
        {





            // InstantiateClone makes a separate prefab named ManiacBody, so the edits below change
            // the clone and not the Engineer body.
            ManiacBody = PrefabAPI.InstantiateClone(Resources.Load<GameObject>("prefabs/characterbodies/engibody"), "ManiacBody");
            // The model object under the clone is reused as the survivor's display prefab.
            GameObject ManiacModel = ManiacBody.GetComponent<ModelLocator>().modelBaseTransform.gameObject;
            ManiacBody.GetComponent<CharacterBody>().preferredPodPrefab = Resources.Load<GameObject>("prefabs/networkedobjects/survivorpod");

            // Removes every inherited GenericSkill, so only the four added below remain.
            // DestroyImmediate removes them at once, before the new components are added.
            foreach (GenericSkill skillComponent in ManiacBody.GetComponentsInChildren<GenericSkill>())
            {
                UnityEngine.Object.DestroyImmediate(skillComponent);
            }


            SkillLocator skillLocator = ManiacBody.GetComponent<SkillLocator>();
            // Clears the locator's private allSkills array through reflection, so it no longer
            // lists the destroyed components.
            skillLocator.SetFieldValue("allSkills", new GenericSkill[] { });

            // Each slot follows the same order: add a GenericSkill, create a SkillFamily with a
            // one-element variants array, register the family, and set the private _skillFamily
            // field through reflection. Variant 0 stays empty until Skills fills it.
            skillLocator.primary = ManiacBody.AddComponent<GenericSkill>();
            SkillFamily primaryFamily = ScriptableObject.CreateInstance<SkillFamily>();
            primaryFamily.variants = new SkillFamily.Variant[1];
            SkillAPI.AddSkillFamily(primaryFamily);
            skillLocator.primary.SetFieldValue("_skillFamily", primaryFamily);


            // Secondary slot, built the same way as the primary.
            skillLocator.secondary = ManiacBody.AddComponent<GenericSkill>();
            SkillFamily secondaryFamily = ScriptableObject.CreateInstance<SkillFamily>();
            secondaryFamily.variants = new SkillFamily.Variant[1];
            SkillAPI.AddSkillFamily(secondaryFamily);
            skillLocator.secondary.SetFieldValue("_skillFamily", secondaryFamily);


            // Utility slot, built the same way.
            skillLocator.utility = ManiacBody.AddComponent<GenericSkill>();
            SkillFamily utilityFamily = ScriptableObject.CreateInstance<SkillFamily>();
            utilityFamily.variants = new SkillFamily.Variant[1];
            SkillAPI.AddSkillFamily(utilityFamily);
            skillLocator.utility.SetFieldValue("_skillFamily", utilityFamily);


            // Special slot, built the same way.
            skillLocator.special = ManiacBody.AddComponent<GenericSkill>();
            SkillFamily specialFamily = ScriptableObject.CreateInstance<SkillFamily>();
            specialFamily.variants = new SkillFamily.Variant[1];
            SkillAPI.AddSkillFamily(specialFamily);
            skillLocator.special.SetFieldValue("_skillFamily", specialFamily);



            // Must run after the four families exist, since Skills reads
            // skillLocator.primary.skillFamily and the other slots to fill variant 0.
            Skills();


            // Stats grow linearly with level as base plus the level value times (level − 1). For
            // example, at level 3 health is 400 + 30 × 2 = 460 and damage is 11 + 0.6 × 2 = 12.2.
            CharacterBody characterBody = ManiacBody.GetComponent<CharacterBody>();
            characterBody.baseDamage = 11f;
            characterBody.levelDamage = 0.6f;
            characterBody.baseCrit = 2f;
            characterBody.levelCrit = 1f;
            characterBody.baseMaxHealth = 400f;
            characterBody.levelMaxHealth = 30f;
            characterBody.baseArmor = 20f;
            characterBody.baseRegen = 2f;
            characterBody.levelRegen = 0.4f;
            characterBody.baseMoveSpeed = 11f;
            // Attack speed 2 halves every state's base duration, for example Gazling's 0.6 s
            // becomes 0.3 s.
            characterBody.baseAttackSpeed = 2f;
            characterBody.baseJumpPower = 15f;

            // Adds the clone to the list the catalog collects at startup, so BodyCatalog can find
            // it by the name ManiacBody.
            BodyCatalog.getAdditionalEntries += delegate (List<GameObject> list)
            {
                list.Add(ManiacBody);
            };
            // This token is set before catalog load. The Init hook below overwrites it afterwards.
            ManiacBody.GetComponentInChildren<CharacterBody>().baseNameToken = "TheManiac";

            // Ties the clone and its model to the survivor entry. The name matches the string the
            // Init hook looks up.
            SurvivorDef survivorDef = new SurvivorDef
            {
                bodyPrefab = ManiacBody,
                descriptionToken = Environment.NewLine + "The Maniac one of VileIcro corrupted Assassins was rejected by them after irresponsibly developing and triggering his fusion core inside one of the lab and blowing it up" + Environment.NewLine,
                displayPrefab = ManiacModel,
                primaryColor = new Color(0.8039216f, 0.48235294f, 0.84313726f),
                name = "ManiacBody",
                unlockableName = "",
            };
            SurvivorAPI.AddSurvivor(survivorDef);

            // Calls the original Init first, so the catalog is filled before FindBodyIndex
            // searches it for "ManiacBody". It then renames the catalogued prefab.
            On.RoR2.BodyCatalog.Init += delegate (On.RoR2.BodyCatalog.orig_Init orig)
    {
        orig();
        int bodyIndex = BodyCatalog.FindBodyIndex("ManiacBody");
        BodyCatalog.GetBodyPrefab(bodyIndex).GetComponent<CharacterBody>().baseNameToken = "The Maniac";
    };


        }
        



        




        /// <summary>
        /// Builds one SkillDef per slot, registers it with LoadoutAPI and writes it into variant 0
        /// of the family Awake created. ManiacBody and its four families must already exist, or the
        /// skillLocator lookups dereference null. The four defs differ mainly in their activation
        /// state, recharge interval, shootDelay, icon and fullRestockOnAssign.
        /// </summary>
        public void Skills()
        {
            SkillDef primarySkillDef = ScriptableObject.CreateInstance<SkillDef>();
            // Each cast enters Gazling on the "Weapon" state machine, as do the other three slots.
            primarySkillDef.activationState = new SerializableEntityStateType(typeof(HeatRay.EntityStates.Gazling));
            primarySkillDef.activationStateMachineName = "Weapon";
            primarySkillDef.baseMaxStock = 1;
            // With a recharge of 0 and one stock, the primary is usable again as soon as the
            // Gazling state ends, because cooldown begins when the skill ends.
            primarySkillDef.baseRechargeInterval = 0f;
            primarySkillDef.beginSkillCooldownOnSkillEnd = true;
            primarySkillDef.canceledFromSprinting = false;
            primarySkillDef.fullRestockOnAssign = true;
            primarySkillDef.interruptPriority = InterruptPriority.Any;
            primarySkillDef.isBullets = true;
            primarySkillDef.isCombatSkill = false;
            primarySkillDef.mustKeyPress = false;
            primarySkillDef.noSprint = true;
            primarySkillDef.rechargeStock = 1;
            primarySkillDef.requiredStock = 1;
            primarySkillDef.shootDelay = 0.1f;
            primarySkillDef.stockToConsume = 1;
            // Borrows the icon from the default skill of the Mage body's fourth GenericSkill
            // (index 3), so it depends on that prefab's component order.
            primarySkillDef.icon = Resources.Load<GameObject>("Prefabs/CharacterBodies/MageBody").GetComponents<GenericSkill>()[3].skillFamily.defaultSkillDef.icon;
            primarySkillDef.skillDescriptionToken = "Shots beams of heat";
            primarySkillDef.skillName = "heating";
            primarySkillDef.skillNameToken = "Heatray";
            LoadoutAPI.AddSkillDef(primarySkillDef);

            //This code changes the skill in the first primary skill slot.


            SkillLocator skillLocator = ManiacBody.GetComponent<SkillLocator>();
            SkillFamily primaryFamily = skillLocator.primary.skillFamily;
            // The variants array has length 1 from Awake, so index 0 is its only entry.
            primaryFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = primarySkillDef,
                unlockableName = "",
                viewableNode = new ViewablesCatalog.Node(primarySkillDef.skillNameToken, false, null)
            };

            //SkillSlot.Secondary
            SkillDef secondarySkillDef = ScriptableObject.CreateInstance<SkillDef>();
            // Enters the minigun state, which fires 15 bullets at once.
            secondarySkillDef.activationState = new SerializableEntityStateType(typeof(Miniguns.EntityStates.minigun));
            secondarySkillDef.activationStateMachineName = "Weapon";
            secondarySkillDef.baseMaxStock = 1;
            // The 4-second recharge starts only when the minigun state ends, because
            // beginSkillCooldownOnSkillEnd is true.
            secondarySkillDef.baseRechargeInterval = 4f;
            secondarySkillDef.beginSkillCooldownOnSkillEnd = true;
            secondarySkillDef.canceledFromSprinting = false;
            secondarySkillDef.fullRestockOnAssign = true;
            secondarySkillDef.interruptPriority = InterruptPriority.Any;
            secondarySkillDef.isBullets = true;
            secondarySkillDef.isCombatSkill = false;
            secondarySkillDef.mustKeyPress = false;
            secondarySkillDef.noSprint = true;
            secondarySkillDef.rechargeStock = 1;
            secondarySkillDef.requiredStock = 1;
            secondarySkillDef.shootDelay = 0.1f;
            secondarySkillDef.stockToConsume = 1;
            // Icon from the Engineer body's first GenericSkill, index 0.
            secondarySkillDef.icon = Resources.Load<GameObject>("Prefabs/CharacterBodies/EngiBody").GetComponents<GenericSkill>()[0].skillFamily.defaultSkillDef.icon;
            secondarySkillDef.skillDescriptionToken = "launchs a barrage of bombs at enemys";
            secondarySkillDef.skillName = "kaboom";
            secondarySkillDef.skillNameToken = "Bomb Barrage";
            LoadoutAPI.AddSkillDef(secondarySkillDef);

            SkillFamily secondaryFamily = skillLocator.secondary.skillFamily;
            secondaryFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = secondarySkillDef,
                unlockableName = "",
                viewableNode = new ViewablesCatalog.Node(secondarySkillDef.skillNameToken, false, null)
            };



            //SkillSlot.Utility
            SkillDef utilitySkillDef = ScriptableObject.CreateInstance<SkillDef>();
            // Reuses the base game's Huntress blink state, run here on the "Weapon" machine like
            // the other skills.
            utilitySkillDef.activationState = new SerializableEntityStateType(typeof(EntityStates.Huntress.MiniBlinkState));
            utilitySkillDef.activationStateMachineName = "Weapon";
            utilitySkillDef.baseMaxStock = 1;
            utilitySkillDef.baseRechargeInterval = 1f;
            utilitySkillDef.beginSkillCooldownOnSkillEnd = true;
            utilitySkillDef.canceledFromSprinting = false;
            utilitySkillDef.fullRestockOnAssign = true;
            utilitySkillDef.interruptPriority = InterruptPriority.Any;
            utilitySkillDef.isBullets = true;
            utilitySkillDef.isCombatSkill = false;
            utilitySkillDef.mustKeyPress = false;
            utilitySkillDef.noSprint = true;
            utilitySkillDef.rechargeStock = 1;
            utilitySkillDef.requiredStock = 1;
            utilitySkillDef.shootDelay = 0.5f;
            utilitySkillDef.stockToConsume = 1;
            // Icon from the Huntress body's GenericSkill at index 2.
            utilitySkillDef.icon = Resources.Load<GameObject>("Prefabs/CharacterBodies/HuntressBody").GetComponents<GenericSkill>()[2].skillFamily.defaultSkillDef.icon;
            utilitySkillDef.skillDescriptionToken = "the maniac uses his shift drive to allow him to blink onward for short length";
            utilitySkillDef.skillName = "shift";
            utilitySkillDef.skillNameToken = "fuse shift";
            LoadoutAPI.AddSkillDef(utilitySkillDef);

            SkillFamily utilityFamily = skillLocator.utility.skillFamily;
            utilityFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = utilitySkillDef,
                unlockableName = "",
                viewableNode = new ViewablesCatalog.Node(utilitySkillDef.skillNameToken, false, null)
            };



            //SkillSlot.Special
            SkillDef specialSkillDef = ScriptableObject.CreateInstance<SkillDef>();
            // Enters the NUKE state, which fires the 150-bullet attack.
            specialSkillDef.activationState = new SerializableEntityStateType(typeof(nukem.EntityStates.NUKE));
            specialSkillDef.activationStateMachineName = "Weapon";
            specialSkillDef.baseMaxStock = 1;
            // 13-second recharge, counted from the end of the NUKE state.
            specialSkillDef.baseRechargeInterval = 13f;
            specialSkillDef.beginSkillCooldownOnSkillEnd = true;
            specialSkillDef.canceledFromSprinting = false;
            // Unlike the other three slots, this one is not refilled to full stock when the skill
            // is assigned.
            specialSkillDef.fullRestockOnAssign = false;
            specialSkillDef.interruptPriority = InterruptPriority.Any;
            specialSkillDef.isBullets = true;
            specialSkillDef.isCombatSkill = false;
            specialSkillDef.mustKeyPress = false;
            specialSkillDef.noSprint = true;
            specialSkillDef.rechargeStock = 1;
            specialSkillDef.requiredStock = 1;
            specialSkillDef.shootDelay = 0.3f;
            specialSkillDef.stockToConsume = 1;
            // Icon from the Mage body's GenericSkill at index 1.
            specialSkillDef.icon = Resources.Load<GameObject>("Prefabs/CharacterBodies/MageBody").GetComponents<GenericSkill>()[1].skillFamily.defaultSkillDef.icon;
            specialSkillDef.skillDescriptionToken = "The Maniac self destruct his fusion core causing INSANE explosion to enemys near him (may be laggy!)";
            specialSkillDef.skillName = "nuke";
            specialSkillDef.skillNameToken = "Fusion core";
            LoadoutAPI.AddSkillDef(specialSkillDef);

            SkillFamily specialFamily = skillLocator.special.skillFamily;
            // Fills the only entry of the special family, as done for the other three slots.
            specialFamily.variants[0] = new SkillFamily.Variant
            {
                skillDef = specialSkillDef,
                unlockableName = "",
                viewableNode = new ViewablesCatalog.Node(specialSkillDef.skillNameToken, false, null)
            };

        }



    }
}
