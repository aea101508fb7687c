// The GamePlay scene's prefabs: templates kept under an inactive holder, so only their copies
// live. Placeholder art: sprite names, texts, boxes and skeleton data with lengths and events.
using DG.Tweening;
using TMPro;
using UnityEngine;
using static Play.Build;

namespace Play
{
    partial class GamePlayScene
    {
        /// <summary>Heroes that throw a projectile; the others hit at once.</summary>
        static readonly int[] RangedHeroes = { 7, 8, 9, 11, 12, 13, 15, 16, 19, 26, 27, 28 };
        /// <summary>Heroes whose ultimate spawns a ProjectileUltimate, and those of them that hit on contact.</summary>
        static readonly int[] UltimateHeroes = { 0, 1, 6, 8, 9, 11, 12, 13, 14, 15, 16, 18, 19, 20, 21, 22, 24, 25, 26, 27, 28 };
        /// <summary>
        /// MakeUltimate tests membership with Array.IndexOf. For example, hero 14 is in both arrays
        /// and gets a 0.4 box, while hero 13 gets an ultimate with no box.
        /// </summary>
        static readonly int[] ContactUltimates = { 11, 12, 14, 15, 16, 18, 19, 20, 22, 25, 27, 28 };

        /// <summary>
        /// Inactive root that holds every template. Children of an inactive object are inactive in
        /// the hierarchy, so no template's scripts update while it sits here.
        /// </summary>
        GameObject prefabs;
        GameObject coin, jewel, crystal, hp1, hp2, tapEffect, spawnEffect, smokeEffect, buffLevel, heroBuffLevel, starEffect;
        GameObject airBlade, soulMessage, sceneBossText, sceneUnlockBg, sceneSpcFinish, sceneSpcFailure, sceneSpcBg;
        GameObject uiBtnHero, newHero, newHeroFromDialog, rewardGold, ui30, ui50, skillSlot, angel, playerClone;
        /// <summary>
        /// Index-aligned arrays: enemies are indexed by TypeOfEnemy, and heroes and souls by hero
        /// id 0 to 29.
        /// </summary>
        GameObject[] enemies, heroes, souls;

        void MakePrefabs()
        {
            // The cast selects the Transform overload of Go, because a bare null fits both
            // overloads.
            prefabs = Go("Prefabs", (Transform)null, 0, 0, 0, false);
            tapEffect = Particle("TapEffect", prefabs, 0.3f);
            spawnEffect = Particle("SpawnEffect", prefabs, 0.4f);
            smokeEffect = Particle("SmokeEffect", prefabs, 0.5f);
            smokeEffect.Add<ParticleRenderer>();
            buffLevel = Particle("BuffLevel", prefabs, 0.55f);
            heroBuffLevel = Particle("HeroBuffLevel", prefabs, 0.5f);
            starEffect = Particle("StarEffect", prefabs, 0.6f);
            // Kept as a local: every hero projectile receives this one template as its
            // Effect_Destroy.
            var effectDestroy = Particle("Effect_Destroy", prefabs, 0.3f);
            // No field holds this effect; it can be reached only through the name it is registered
            // under.
            Resources.Register("BingnvUltimate_2", Particle("BingnvUltimate_2", prefabs, 1f));

            coin = Pickup("Coin", "ui_jinbi");
            jewel = Pickup("Jewel", "ui_icon_diamond");
            crystal = Pickup("Crystal", "ui_icon_jinghua");

            // Two HP popup templates. Every enemy receives both, and the player receives hp1 as
            // its HP.
            hp1 = Popup("HP_1");
            hp2 = Popup("HP_2");

            airBlade = Go("AirBlade", prefabs);
            // No start animation is given; all four animations are 0.4 s long.
            Skeleton(airBlade, null, Anim("kiem 1", 0.4f), Anim("kiem 2", 0.4f), Anim("kiem 3", 0.4f), Anim("kiem 4", 0.4f));

            soulMessage = Go("SoulMessage", prefabs);
            var message = soulMessage.Add<SoulMessage>();
            message.IconSoul = Sprite("Icon", soulMessage, -0.5f, 0, "");
            message.TxtMessage = Text("Txt", soulMessage, 0.5f, 0);

            // Thirty souls, matching the thirty heroes. Index i selects HeroProperties.SoulName[i]
            // and becomes the soul's ID, and every soul shares the one SoulMessage template.
            souls = new GameObject[30];
            for (int i = 0; i < 30; i++)
            {
                souls[i] = Go("Soul" + i, prefabs);
                souls[i].Add<tk2dSprite>().SetSprite(HeroProperties.SoulName[i]);
                var soul = souls[i].Add<Soul>();
                soul.Rigid2D = Body(souls[i]);
                soul.ID = i;
                soul.SoulMessage = soulMessage;
            }

            // All four banners sit at (0, 1, -3) under the holder and differ only in sprite and
            // caption.
            sceneBossText = Banner("SceneBossText", "ui_boss_battle", "BOSS BATTLE");
            sceneSpcFinish = Banner("SceneSpcFinish", "ui_spc_finish", "VICTORY! +5 souls");
            sceneSpcFailure = Banner("SceneSpcFailure", "ui_spc_failure", "DEFEAT");
            sceneSpcBg = Banner("SceneSpcBg", "scene_spc_bg", "SPECIAL BOSS");
            sceneUnlockBg = Go("SceneUnlockBg", prefabs, 0, 0, -3);
            var unlock = sceneUnlockBg.Add<SceneUnlockBg>();
            unlock.Sprite_1 = Sprite("Sprite_1", sceneUnlockBg, -1, 0, "ui_unlock_scene_1").gameObject;
            unlock.Sprite_2 = Sprite("Sprite_2", sceneUnlockBg, 1, 0, "ui_unlock_scene_2").gameObject;
            Text("Txt", sceneUnlockBg, 0, -1, "NEW SCENE UNLOCKED");

            // Enemies need hp1 and hp2, and heroes need effectDestroy, so these calls must stay
            // after the lines that create them.
            MakeEnemies();
            MakeHeroes(effectDestroy);
            MakeAngel();

            skillSlot = Sprite("SkillSlot", prefabs, 0, 0, "").gameObject;
            var slotLock = Sprite("Lock", skillSlot, 0, 0, "ui_icon_lock").gameObject;
            Text("TxtLevel", slotLock, 0, -0.1f);

            playerClone = Go("PlayerClone", prefabs);
        }

        /// <summary>
        /// Coin, jewel and crystal share the Coin script and a drag-only body; only the sprite
        /// differs.
        /// </summary>
        GameObject Pickup(string name, string sprite)
        {
            var go = Go(name, prefabs);
            go.Add<tk2dSprite>().SetSprite(sprite);
            go.Add<Coin>().Rigid2D = Body(go);
            return go;
        }

        GameObject Popup(string name)
        {
            var go = Go(name, prefabs);
            // The text component sits on the same object as HP, so TxtHP needs no child object.
            var hp = go.Add<HP>();
            hp.TxtHP = go.Add<TextMeshPro>();
            return go;
        }

        /// <summary>A sprite banner with a caption, grown in, faded and removed by SceneBossText.</summary>
        GameObject Banner(string name, string sprite, string caption)
        {
            var go = Go(name, prefabs, 0, 1, -3);
            go.Add<tk2dSprite>().SetSprite(sprite);
            go.Add<SceneBossText>();
            Text("Txt", go, 0, 0, caption);
            return go;
        }

        /// <summary>
        /// The array index is also TypeOfEnemy, so the six names give types 0 (Chest) to 5
        /// (Dragon).
        /// </summary>
        void MakeEnemies()
        {
            string[] names = { "Chest", "Slime", "Goblin", "Orc", "Golem", "Dragon" };
            enemies = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                var go = enemies[i] = Go("Enemy" + names[i], prefabs);
                go.tag = "Enemy";
                var enemy = go.Add<Enemy>();
                enemy.TypeOfEnemy = i;
                enemy.skeletonAnimation = Skeleton(go, "binh thuong", Anim("binh thuong", 1f), Anim("bi danh", 0.3f));
                enemy.HP_1 = hp1;
                enemy.HP_2 = hp2;
                // A 1.6 by 2 box lifted by 1, so it stands on the enemy's origin instead of being
                // centred on it.
                Box2D(go, 1.6f, 2f, 1f);
            }
        }

        void MakeHeroes(GameObject effectDestroy)
        {
            heroes = new GameObject[30];
            for (int i = 0; i < 30; i++)
            {
                var go = heroes[i] = Go("Hero" + i, prefabs);
                var hero = go.Add<Hero>();
                hero.TypeOfHero = i;
                // Each event time falls inside its animation: attack fires at 0.3 s of 0.6 s, and
                // ulti at 0.5 s of 1 s.
                hero.skeletonAnimation = Skeleton(go, "dung im", Anim("dung im", 1f), Anim("attack", 0.6f, ("attack", 0.3f)), Anim("ulti", 1f, ("attack", 0.5f)));
                hero.StartAttack = Go("StartAttack", go, 0.4f, 0.8f).transform;
                var icon = Sprite("Ultimate", go, 0, 1.6f, "ui_icon_ultimate", false).gameObject;
                icon.Add<Ultimate>();
                // The icon is both the button and its target, so OnClick reaches the Ultimate
                // script on the icon itself.
                MakeButton(icon, icon, "OnClick", 0.5f, 0.5f);
                hero.IconUltimate = icon;
                // The four rank sprites are stacked at the same spot, and all of them start
                // hidden.
                hero.BlueRank = Sprite("BlueRank", go, 0, -0.3f, "ui_rank_blue", false).gameObject;
                hero.GreenRank = Sprite("GreenRank", go, 0, -0.3f, "ui_rank_green", false).gameObject;
                hero.PurpleRank = Sprite("PurpleRank", go, 0, -0.3f, "ui_rank_purple", false).gameObject;
                hero.OrangeRank = Sprite("OrangeRank", go, 0, -0.3f, "ui_rank_orange", false).gameObject;
                // Membership tests on the arrays above. Hero 7 gets only a projectile, hero 0 only
                // an ultimate, hero 8 both, and hero 2 neither.
                if (System.Array.IndexOf(RangedHeroes, i) >= 0) hero.Projectile = MakeProjectile(i, effectDestroy);
                if (System.Array.IndexOf(UltimateHeroes, i) >= 0) hero.ProjectileUltimate = MakeUltimate(i);
            }
        }

        GameObject MakeProjectile(int type, GameObject effectDestroy)
        {
            var go = Go("Projectile" + type, prefabs);
            go.Add<tk2dSprite>().SetSprite("projectile_" + type);
            go.Add<Projectile>().Effect_Destroy = effectDestroy;
            Box2D(go, 0.3f, 0.3f);
            return go;
        }

        GameObject MakeUltimate(int type)
        {
            var go = Go("ProjectileUltimate" + type, prefabs);
            go.Add<tk2dSprite>().SetSprite("ultimate_" + type);
            go.Add<ProjectileUltimate>().TypeOfProjectile = type;
            // Only the listed types get a box; the other ultimates have no collider.
            if (System.Array.IndexOf(ContactUltimates, type) >= 0) Box2D(go, 0.4f, 0.4f);
            // Only type 0 is animated. Its 12 frames at 12 fps play in 1 s, with event triggers on
            // frames 4 and 8, about a third and two thirds of the way through.
            if (type == 0)
            {
                var frames = new tk2dSpriteAnimationFrame[12];
                for (int f = 0; f < frames.Length; f++)
                    frames[f] = new tk2dSpriteAnimationFrame { spriteName = "ultimate_0_" + f, triggerEvent = f == 4 || f == 8 };
                go.Add<tk2dSpriteAnimator>().DefaultClip = new tk2dSpriteAnimationClip { name = "ultimate", fps = 12, frames = frames };
            }
            return go;
        }

        void MakeAngel()
        {
            angel = Go("Angel", prefabs, 0, 0, -1);
            var script = angel.Add<Angel>();
            script.anim = Skeleton(angel, "bay", Anim("bay", 1f), Anim("mat", 1f));
            script.Box = Go("Box", angel, 0, -0.5f).transform;
            // The gift box is a separate template under the holder, not a child of the angel; the
            // Angel script holds the only reference to it.
            var giftBox = Go("GiftBox", prefabs, 0, 0, -1);
            Skeleton(giftBox, null, Anim("mo hop", 0.5f));
            script.GiftBox = giftBox;
            // A 20 s path through seven waypoints that runs from x 4.5 to x -4.5, zigzagging
            // between heights 1.5 and 4.
            var path = script.path = angel.Add<DOTweenPath>();
            path.duration = 20;
            path.wps.AddRange(new[] { new Vector3(4.5f, 4, 0), new Vector3(2, 3, 0), new Vector3(0, 3.5f, 0), new Vector3(-2, 2.5f, 0),
                new Vector3(0, 1.5f, 0), new Vector3(2, 2.5f, 0), new Vector3(-4.5f, 3, 0) });
            // The angel is its own button target, so its Angel script receives onTouchAngel; the 1
            // by 1 box is the touch area.
            MakeButton(angel, angel, "onTouchAngel", 1f, 1f);
        }
    }
}
