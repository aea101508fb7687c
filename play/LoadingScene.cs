// The Loading scene, built in code: the splash with its tips, Loading, Data_Collection, and the
// objects kept across scenes (AudioController with its pool and sounds, LifeCycleGame, AdmobScript).
using PathologicalGames;
using UnityEngine;
using static Play.Build;

namespace Play
{
    /// <summary>
    /// Builds the Loading scene's objects; Program registers Build under "Loading" and loads it
    /// first.
    /// </summary>
    static class LoadingScene
    {
        /// <summary>
        /// Data_Collection.BG follows this order: entry i of BG is made from Backgrounds[i].
        /// </summary>
        public static readonly string[] Backgrounds = { "scene_bingxue", "scene_gongdian", "scene_guchengyiji", "scene_huangyuan", "scene_jiaowai",
            "scene_lanseshenye", "scene_rongyan", "scene_shamo", "scene_yinansenlin", "scene_yougu" };

        public static void Build()
        {
            // The tag lets Camera.main find this camera; Program.Tap and Program.Show both rely on
            // it. The camera sits at z -10.
            var camera = Go("Main Camera", (Transform)null, 0, 0, -10);
            camera.tag = "MainCamera";
            camera.Add<Camera>();

            Go("Loading").Add<Loading>();
            // The splash holds only the loading text, at y -4.
            Text("TxtLoading", Go("Splash"), 0, -4, "Loading...");

            // The three tips share one spot at y 2 and start inactive; ShowScreen is on their
            // parent.
            var tips = Go("Tips", (Transform)null, 0, 2);
            tips.Add<ShowScreen>();
            Text("Tip1", tips, 0, 0, "Tap the monster to attack it.", false);
            Text("Tip2", tips, 0, 0, "Hire heroes with souls; they fight for you.", false);
            Text("Tip3", tips, 0, 0, "Beat the boss at wave 10 within 30 seconds.", false);

            var data = Go("Data_Collection").Add<Data_Collection>();
            // ConvertAll yields one collection per name, in the same order.
            data.BG = System.Array.ConvertAll(Backgrounds, b => new tk2dSpriteCollectionData(b));

            BuildAudio();
            Go("LifeCycleGame").Add<LifeCycleGame>();
            Go("AdmobScript").Add<AdmobScript>();
        }

        /// <summary>
        /// The Sounds holder starts inactive. The attack sounds are numbered 1 to 4. voice_skill[i]
        /// is named from HeroProperties.Name[i], so it lines up with hero id i for all 30 heroes.
        /// </summary>
        static void BuildAudio()
        {
            var go = Go("AudioController");
            go.Add<AudioSource>().clip = new AudioClip("music", 60);
            var audio = go.Add<AudioController>();
            audio.pool = Go("Pool", go).Add<SpawnPool>();
            var sounds = Go("Sounds", go, 0, 0, 0, false);
            audio.effect_player_attack = new AudioSource[4];
            for (int i = 0; i < 4; i++) audio.effect_player_attack[i] = Sound(sounds, "effect_player_attack_" + (i + 1));
            audio.voice_skill = new AudioSource[30];
            for (int i = 0; i < 30; i++) audio.voice_skill[i] = Sound(sounds, "voice_skill_" + HeroProperties.Name[i], 1f);
            audio.effect_click_btn = Sound(sounds, "effect_click_btn", 0.1f);
            audio.effect_get_item = Sound(sounds, "effect_get_item");
            audio.effect_gold_drop = Sound(sounds, "effect_gold_drop");
            audio.effect_many_gold = Sound(sounds, "effect_many_gold");
            audio.effect_open_windows = Sound(sounds, "effect_open_windows");
            audio.effect_close_windows = Sound(sounds, "effect_close_windows");
            audio.effect_hero_hire = Sound(sounds, "effect_hero_hire");
            audio.effect_hero_upgrade = Sound(sounds, "effect_hero_upgrade");
            audio.effect_skill = Sound(sounds, "effect_skill");
            audio.effect_unlock_scene = Sound(sounds, "effect_unlock_scene", 1f);
        }
    }
}
