/*
 * Builds the teaching level, with each effect component on its own object, in one builder. It then
 * advances simulated time and checks each effect's result. Last, it taps a button and reloads the
 * level to check the saved Lock.
 */
using DG.Tweening;
using EpicToonFX;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The effects, on the objects of a teaching level.
public class EffectTests : World
{
    [Fact]
    public void EffectsTurnDimPitchLookAtDropThePathTapSoundsAndTeach()
    {
        EngineHost.SetScreen(1440, 720);
        Load("TeachingLevel", () =>
        {
            Scenes.Make<AS_rotation>("Spin", null).Speed = new Vector3(0, 2, 0);
            Scenes.Make<ETFXRotation>("Turn", null).rotateVector = new Vector3(0, 90, 0);
            Scenes.Make<Light>("Flash", null).intensity = 2;
            Find("Flash").AddComponent<ETFXLightFade>();
            Scenes.Make<AudioSource>("Voice", null).gameObject.AddComponent<ETFXPitchRandomizer>();
            Scenes.Make<AS_RagdollReplace>("Ragdoll", Scenes.Make("Body", null).transform);
            Scenes.Make<DOTweenPath>("Path", null).gameObject.AddComponent<UI>();
            Scenes.Make<TeachCheck>("Teach", null);
            BtnSoundManger sounds = Scenes.Make<BtnSoundManger>("Sounds", null);
            sounds._audio = sounds.gameObject.AddComponent<AudioSource>();
            sounds._sound = new AudioClip();
            Scenes.Button("Any", null);
        });
        Wait(0.1f);
        // An intensity of 2 has dropped by 0.1 × 2 / 0.2 = 1 after 0.1 s, the rate of a fade to
        // zero over 0.2 s; by 0.5 s the Light component is gone while its object stays.
        Assert.Equal(0.1f * 2 / 0.2f, 2 - Find<Light>("Flash").intensity, 3);
        Wait(0.4f);
        Assert.Equal(60, Find("Spin").transform.eulerAngles.y, 3);
        Assert.Equal(45, Find("Turn").transform.eulerAngles.y, 3);
        Assert.Null(Find<Light>("Flash"));
        Assert.NotNull(Find("Flash"));
        Assert.InRange(Find<AudioSource>("Voice").pitch, 0.9f, 1.1f);
        Assert.Same(Find("Body"), Find<AS_RagdollReplace>("Ragdoll").LootAtObject);
        Assert.Null(Find<DOTweenPath>("Path"));
        Assert.Equal(1, PlayerPrefs.GetInt("Lock"));

        Tap("Any");
        Assert.Single(Find<BtnSoundManger>("Sounds")._audio.played);

        // A Lock already at 2 still reads 2 after the level loads again, so loading it does not
        // lower the value.
        PlayerPrefs.SetInt("Lock", 2);
        Load("TeachingLevel");
        Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("Lock"));
    }
}
