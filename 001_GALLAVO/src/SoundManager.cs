/*
 * Wraps the XACT audio engine for the whole game: Initialize loads the engine and both banks and
 * must run before anything else, because every play call goes through soundBank or a cue fetched
 * from it. Update pumps the engine each frame and, in the in-space and dead states, schedules
 * random ambient sounds and moves background music to the next track after a gap. World events
 * that take a sector play only when that sector is within the player's sensor radius on both axes.
 * All music goes through the single musicCue, so starting any track stops the one before it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

public static class SoundManager 
{
    public static AudioEngine audioEngine;
    public static WaveBank waveBank;
    public static SoundBank soundBank;
    private static AudioCategory soundCategoryDefault;
    private static AudioCategory soundCategoryMusic;

    private static float ambientSoundTimer = 0;
    private static float ambientSoundBaseFrequency = 30000;
    private static float ambientSoundRandomness = 10000;
    /// <summary>
    /// Evaluated when the class is first used, giving 30000 plus RNG.GetRandomFloat(0, 10000)
    /// before the first ambient sound; UpdateSoundInSpace rerolls it the same way after each one.
    /// </summary>
    private static float timeToNextAmbientSound = ambientSoundBaseFrequency + RNG.GetRandomFloat(0, ambientSoundRandomness);

    private static bool bgMusicOn = true;
    /// <summary>
    /// Silence that must pass after a track stops before the next starts; trackTimer counts toward
    /// it only while the cue is stopped.
    /// </summary>
    private static float timeBetweenTracks = 180000;
    private static float trackTimer = 0;
    /// <summary>
    /// Holds the last track played, not the next one, because PlayNextBgMusicTrack increments it
    /// before choosing.
    /// </summary>
    private static int nextBgMusicTrack = 0;

    private static Cue shipEngineCue;
    private static Cue teleportCue;

    /// <summary>
    /// After a track ends this stays non-null with IsStopped true, which is the condition
    /// UpdateSoundInSpace watches to time the gap.
    /// </summary>
    private static Cue musicCue;
    public static float soundEffectVolume = 1.0f;
    public static float musicVolume = 0.25f;

    public static void Initialize()
    {
        audioEngine = new AudioEngine(@"Content\Audio\gameAudio.xgs");
        waveBank = new WaveBank(audioEngine, @"Content\Audio\Wave Bank.xwb");
        // The banks are created against the engine, so the engine must be loaded first.
        soundBank = new SoundBank(audioEngine, @"Content\Audio\Sound Bank.xsb");

        soundCategoryDefault = audioEngine.GetCategory("Default");
        soundCategoryMusic = audioEngine.GetCategory("Music");

        // Pushes the field defaults into the Default and Music categories, so effects start at
        // full volume and music at 0.25.
        SetMusicVolume(musicVolume);
        SetSoundEffectVolume(soundEffectVolume);

        shipEngineCue = soundBank.GetCue("engine-01");
        teleportCue = soundBank.GetCue("teleportcharge4");

        // Seeds the rotation at a random point; the first PlayNextBgMusicTrack advances past it,
        // so a seed of 5 plays track 6 first.
        nextBgMusicTrack = RNG.GetRandomInt(1, 20);
    }

    public static void IncreaseSoundEffectVolume()
    {
        // Steps of 0.05 go through the clamp in SetSoundEffectVolume, so stepping up from 1.0
        // stays at 1.0 and stepping down from 0.0 stays at 0.0.
        SetSoundEffectVolume(soundEffectVolume + 0.05f);
    }
    public static void DecreaseSoundEffectVolume()
    {
        SetSoundEffectVolume(soundEffectVolume - 0.05f);
    }

    public static void IncreaseMusicVolume()
    {
        // Repeated presses stay within 0 to 1 because SetMusicVolume clamps the stepped value.
        SetMusicVolume(musicVolume + 0.05f);
    }
    public static void DecreaseMusicVolume()
    {
        SetMusicVolume(musicVolume - 0.05f);
    }

    public static void SetSoundEffectVolume(float volume)
    {
        soundEffectVolume %= 0.05f;
        // The clamped value is stored as well as applied, because the step methods build on the
        // field rather than reading the category back.
        soundEffectVolume = MathHelper.Clamp(volume, 0.0f, 1.0f);
        soundCategoryDefault.SetVolume(soundEffectVolume);
        // On the options screen each change plays a player shot, so the new effects level can be
        // heard at once.
        if (StateManager.gameState == State.atOptions)
            PlayerFirePlayerWeapon();
    }
    public static void SetMusicVolume(float volume)
    {
        musicVolume %= 0.05f;
        musicVolume = MathHelper.Clamp(volume, 0.0f, 1.0f);
        // Only the Music category changes; effects keep their own level.
        soundCategoryMusic.SetVolume(musicVolume);
    }
    public static void TempSetMusicVolume(float volume)
    {
        MathHelper.Clamp(volume, 0.0f, 1.0f);
    }

    public static void ToggleBackgroundMusic()
    {
        // Both branches zero trackTimer so any later gap counts from the start. Turning off stops
        // the cue but keeps musicCue, and because bgMusicOn is false first, UpdateSoundInSpace
        // won't restart it; turning on plays the next track at once instead of waiting the gap.
        if (bgMusicOn)
        {
            MessageQueue.AddPriorityBigMessage("Background Music Off.");
            bgMusicOn = false;
            trackTimer = 0.0f;
            StopMusic();
        }
        else
        {
            MessageQueue.AddPriorityBigMessage("Background Music On.");
            bgMusicOn = true;
            trackTimer = 0.0f;
            PlayNextBgMusicTrack();
        }
    }

    public static void Update()
    {
        // Exceptions from the engine update or the in-space logic are caught and ignored, so a
        // sound failure doesn't end the caller's frame.
        try
        {
            // The engine is pumped in every state; only the six states below also get ambient
            // sound and music rotation.
            audioEngine.Update();

            switch (StateManager.gameState)
            {
                case State.inSpaceSP:
                    UpdateSoundInSpace();
                    break;
                case State.inSpaceMP:
                    UpdateSoundInSpace();
                    break;
                case State.inSpaceDefense:
                    UpdateSoundInSpace();
                    break;
                case State.isDeadSP:
                    UpdateSoundInSpace();
                    break;
                case State.isDeadMP:
                    UpdateSoundInSpace();
                    break;
                case State.isDeadDefense:
                    UpdateSoundInSpace();
                    break;
            }
        }
        catch
        {
        }
    }

    private static void UpdateSoundInSpace()
    {
        ambientSoundTimer += Globals.timeElapsed;
        // On the first frame the timer passes the target a sound plays and the timer restarts at
        // zero, dropping any overshoot.
        if (ambientSoundTimer > timeToNextAmbientSound)
        {
            PlayRandomAmbientSpaceSound();
            ambientSoundTimer = 0;
            timeToNextAmbientSound = ambientSoundBaseFrequency + RNG.GetRandomFloat(0, ambientSoundRandomness);
        }

        // Rotation only continues a track that was already started; while musicCue is null nothing
        // here starts music.
        if (bgMusicOn && musicCue != null && musicCue.IsStopped)
        {
            // The gap is counted first and the next track starts on a later frame, once trackTimer
            // has reached 180000.
            if (trackTimer < timeBetweenTracks)
            {
                trackTimer += Globals.timeElapsed;
            }
            else
            {
                trackTimer = 0.0f;
                PlayNextBgMusicTrack();
            }
        }
    }
    #region plays
    public static void BuyShip()
    {
        soundBank.PlayCue("buy-ship");
    }
    public static void JumpGate()
    {
        // Values below 5 pick the first cue and all others the second; the split follows the range
        // RNG.GetRandomInt returns.
        int randNum = RNG.GetRandomInt(1, 10);
        if (randNum < 5)
            soundBank.PlayCue("jump-activate-1");
        else
            soundBank.PlayCue("jump-activate-2");
    }
    public static void PlayerFirePlayerWeapon()
    {
        // 1 and 2 pick the first two variants, and any other value falls to the third.
        int randNum = RNG.GetRandomInt(1, 3);
        if (randNum == 1)
            soundBank.PlayCue("player-fire-01a");
        else if (randNum == 2)
            soundBank.PlayCue("player-fire-01b");
        else
            soundBank.PlayCue("player-fire-01c");
    }
    public static void SalvageWeapon()
    {
        soundBank.PlayCue("object-salvage1");
    }
    public static void ScrapWeapon()
    {
        soundBank.PlayCue("object-salvage1");
    }
    public static void RepairShip(int sectorX, int sectorZ)
    {
        // Uses playerSensorRadius - 1 on both axes, a tighter square than the other sector checks:
        // with a radius of 3, repairs are heard within 1 sector, weapon fire within 2.
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius - 1 && zD < SpatialHashManager.playerSensorRadius - 1)
        {
            int randNum = RNG.GetRandomInt(0, 100);
            if (randNum < 50)
                soundBank.PlayCue("repair-1");
            else
                soundBank.PlayCue("repair-2");
        }
    }
    public static void AlienFireWeapon(int sectorX, int sectorZ)
    {
        // Distance is checked per axis, so the audible area is a square of sectors around the
        // player: with a radius of 3, a source 2 sectors off on both axes plays, one 3 off on
        // either axis doesn't. Globals.player must be set before any sector-based call.
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            int randNum = RNG.GetRandomInt(1, 3);
            if (randNum == 1)
                soundBank.PlayCue("alien-fire-01a");
            else if (randNum == 2)
                soundBank.PlayCue("alien-fire-01b");
            else
                soundBank.PlayCue("alien-fire-01c");
        }
    }
    public static void AlienStationFireWeapon(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        // Same square check as above, with a single cue and no random variant.
        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            soundBank.PlayCue("alien-station-fire");
        }
    }
    public static void AlienEliteFireWeapon(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            // Below 5 picks the first elite cue, anything else the second.
            int randNum = RNG.GetRandomInt(1, 10);
            if (randNum < 5)
                soundBank.PlayCue("alien-elite-fire-1");
            else
                soundBank.PlayCue("alien-elite-fire-2");
        }
    }
    public static void NPCFirePlayerWeapon(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            int randNum = RNG.GetRandomInt(1, 3);
            if (randNum == 1)
                soundBank.PlayCue("npc-fire-01a");
            else if (randNum == 2)
                soundBank.PlayCue("npc-fire-01b");
            else
                soundBank.PlayCue("npc-fire-01c");
        }
    }
    public static void EmpBlast(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            soundBank.PlayCue("explosion-emp");
        }
    }
    public static void PirateFireWeapon(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            int randNum = RNG.GetRandomInt(1, 3);
            if (randNum == 1)
                soundBank.PlayCue("pirate-fire-01a");
            else if (randNum == 2)
                soundBank.PlayCue("pirate-fire-01b");
            else
                soundBank.PlayCue("pirate-fire-01c");
        }
    }
    public static void PirateEliteFireWeapon(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            int randNum = RNG.GetRandomInt(1, 10);
            if (randNum < 5)
                soundBank.PlayCue("pirate-elite-fire-1");
            else
                soundBank.PlayCue("pirate-elite-fire-2");
        }
    }
    public static void GeonoidFireWeapon(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            int randNum = RNG.GetRandomInt(1, 3);
            if (randNum == 1)
                soundBank.PlayCue("geonoid-fire-1");
            else if (randNum == 2)
                soundBank.PlayCue("geonoid-fire-2");
            else
                soundBank.PlayCue("geonoid-fire-3");
        }
    }
    public static void OtherPlayerFireWeapon(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            // Reuses two of the pirate fire cues, picking between them on 1 or anything else.
            int randNum = RNG.GetRandomInt(1, 2);
            if (randNum == 1)
                soundBank.PlayCue("pirate-fire-01a");
            else
                soundBank.PlayCue("pirate-fire-01b");
        }
    }
    public static void SpaceBlobFireWeapon(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            soundBank.PlayCue("blob-fire-1");
        }
    }

    public static void ShipDestroyed(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            // Any value other than 1 picks the second explosion.
            int randNum = RNG.GetRandomInt(1, 2);
            if (randNum == 1)
                soundBank.PlayCue("explosion-ship-01");
            else
                soundBank.PlayCue("explosion-ship-02");
        }
    }

    public static void ShipDamaged(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            soundBank.PlayCue("impact-02");
        }
    }

    public static void DroneDestroyed(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            // Shares the impact cues that the damage events below also use, so changing one of
            // them in the sound bank changes all of these events.
            int randNum = RNG.GetRandomInt(1, 3);
            if (randNum == 1)
                soundBank.PlayCue("impact-01");
            else if (randNum == 2)
                soundBank.PlayCue("impact-02");
            else
                soundBank.PlayCue("impact-03");
        }
    }

    public static void ProjectileCollision(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            // Same impact-03 cue as the third DroneDestroyed variant.
            soundBank.PlayCue("impact-03");
        }
    }
    public static void StationDamaged(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            // StationDamaged, NoDamage and AsteroidDamaged all play impact-01.
            soundBank.PlayCue("impact-01");
        }
    }
    public static void StationDestroyed(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);
        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            soundBank.PlayCue("explosion-station-01");
        }
    }
    public static void NoDamage(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            soundBank.PlayCue("impact-01");
        }
    }
    public static void AsteroidDamaged(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            soundBank.PlayCue("impact-01");
        }
    }
    public static void AsteroidDestroyed(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            // Plays the first ship explosion cue, one of the two ShipDestroyed can choose.
            soundBank.PlayCue("explosion-ship-01");
        }
    }
    public static void AsteroidCollide(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            // Same square sensor check as the other world events.
            soundBank.PlayCue("collision-asteroid-01");
        }
    }

    public static void PlayRandomAmbientSpaceSound()
    {
        // 2 to 9 map to ambient-02 to ambient-09, 10 and 11 to the first two booms, and any other
        // value to ambient-boom-03.
        int randomSound = RNG.GetRandomInt(2, 12);

        if (randomSound == 2)
            soundBank.PlayCue("ambient-02");
        else if (randomSound == 3)
            soundBank.PlayCue("ambient-03");
        else if (randomSound == 4)
            soundBank.PlayCue("ambient-04");
        else if (randomSound == 5)
            soundBank.PlayCue("ambient-05");
        else if (randomSound == 6)
            soundBank.PlayCue("ambient-06");
        else if (randomSound == 7)
            soundBank.PlayCue("ambient-07");
        else if (randomSound == 8)
            soundBank.PlayCue("ambient-08");
        else if (randomSound == 9)
            soundBank.PlayCue("ambient-09");
        else if (randomSound == 10)
            soundBank.PlayCue("ambient-boom-01");
        else if (randomSound == 11)
            soundBank.PlayCue("ambient-boom-02");
        else
            soundBank.PlayCue("ambient-boom-03");
    }

    public static void PlayNextBgMusicTrack()
    {
        // Advances before selecting and wraps anything past 21 back to 1: from 21 the index
        // becomes 22, wraps to 1, and the first track plays.
        nextBgMusicTrack++;
        if (nextBgMusicTrack > 21)
            nextBgMusicTrack = 1;

        // 21 and any value not matched above fall through to the final cue, the same one
        // MainMenuMusicStart plays.
        if (nextBgMusicTrack == 1)
            SoundManager.PlayMusicTrack("music-om-ami-d");
        else if (nextBgMusicTrack == 2)
            SoundManager.PlayMusicTrack("music-om-an-nit");
        else if (nextBgMusicTrack == 3)
            SoundManager.PlayMusicTrack("music-om-antes-de-los-ponques");
        else if (nextBgMusicTrack == 4)
            SoundManager.PlayMusicTrack("music-om-blumier");
        else if (nextBgMusicTrack == 5)
            SoundManager.PlayMusicTrack("music-om-clamagarz");
        else if (nextBgMusicTrack == 6)
            SoundManager.PlayMusicTrack("music-om-disdur");
        else if (nextBgMusicTrack == 7)
            SoundManager.PlayMusicTrack("music-om-dossemm-singim");
        else if (nextBgMusicTrack == 8)
            SoundManager.PlayMusicTrack("music-om-frescura-amarela");
        else if (nextBgMusicTrack == 9)
            SoundManager.PlayMusicTrack("music-om-guabit");
        else if (nextBgMusicTrack == 10)
            SoundManager.PlayMusicTrack("music-om-guetec-atgy");
        else if (nextBgMusicTrack == 11)
            SoundManager.PlayMusicTrack("music-om-jrh");
        else if (nextBgMusicTrack == 12)
            SoundManager.PlayMusicTrack("music-om-jviens");
        else if (nextBgMusicTrack == 13)
            SoundManager.PlayMusicTrack("music-om-la-ul");
        else if (nextBgMusicTrack == 14)
            SoundManager.PlayMusicTrack("music-om-mina-1");
        else if (nextBgMusicTrack == 15)
            SoundManager.PlayMusicTrack("music-om-mina-2");
        else if (nextBgMusicTrack == 16)
            SoundManager.PlayMusicTrack("music-om-no-mas-fu");
        else if (nextBgMusicTrack == 17)
            SoundManager.PlayMusicTrack("music-om-pa-zencr");
        else if (nextBgMusicTrack == 18)
            SoundManager.PlayMusicTrack("music-om-pad-r-cel");
        else if (nextBgMusicTrack == 19)
            SoundManager.PlayMusicTrack("music-om-tevandrl");
        else if (nextBgMusicTrack == 20)
            SoundManager.PlayMusicTrack("music-om-un-poco-apretados");
        else
            SoundManager.PlayMusicTrack("music-om-yaq-e");
    }

    public static void PlayRandomZoneIntroMusic()
    {
        // Goes through PlayMusicTrack, so an intro replaces the current music; once it ends,
        // UpdateSoundInSpace counts the usual gap before the rotation resumes.
        int randomSong = RNG.GetRandomInt(1, 7);

        if (randomSong == 1)
            SoundManager.PlayMusicTrack("zone-intro-music-01");
        else if (randomSong == 2)
            SoundManager.PlayMusicTrack("zone-intro-music-02");
        else if (randomSong == 3)
            SoundManager.PlayMusicTrack("zone-intro-music-03");
        else if (randomSong == 4)
            SoundManager.PlayMusicTrack("zone-intro-music-04");
        else if (randomSong == 5)
            SoundManager.PlayMusicTrack("zone-intro-music-05");
        else if (randomSong == 6)
            SoundManager.PlayMusicTrack("zone-intro-music-06");
        else
            SoundManager.PlayMusicTrack("zone-intro-music-07");
    }

    public static void PlayMineVexLogoMusic()
    {
        // The single-track starters also replace whatever music cue is current, and in space the
        // rotation follows them after the gap.
        SoundManager.PlayMusicTrack("logo-01");
    }

    public static void PlayValdaviaLogoMusic()
    {
        SoundManager.PlayMusicTrack("logo-02");
    }

    public static void PlayKeyGenSong()
    {
        SoundManager.PlayMusicTrack("music-team-orion-keygen");
    }

    public static void StopMusic()
    {
        if (musicCue != null)
        {
            // The reference is kept, so with bgMusicOn still true in space the stopped cue is
            // followed by the next track after the gap.
            musicCue.Stop(AudioStopOptions.Immediate);
            System.Threading.Thread.Sleep(1);
        }
    }
    public static void PlayMusicTrack(string cueName)
    {
        if (musicCue != null)
        {
            // Stopping first keeps only one music cue playing at a time.
            musicCue.Stop(AudioStopOptions.Immediate);
            System.Threading.Thread.Sleep(1);
        }

        // A new cue is fetched on every call because an XACT cue can't be played again once it has
        // played.
        musicCue = soundBank.GetCue(cueName);
        musicCue.Play();
    }
    #endregion

    public static void ObjectSelect()
    {
        soundBank.PlayCue("object-select-01");
    }

    public static void EngineStart()
    {
        // The engine cue fetched in Initialize is paused and resumed rather than stopped, because
        // a stopped XACT cue can't be played again.
        if (shipEngineCue.IsPaused)
            shipEngineCue.Resume();
        else if (!shipEngineCue.IsPlaying)
            shipEngineCue.Play();
    }

    public static void TeleportStart()
    {
        // A fresh cue is fetched before each play, since the previous one may already have played
        // and stopped.
        if (!teleportCue.IsPlaying)
        {
            teleportCue = soundBank.GetCue("teleportcharge4");
            teleportCue.Play();
        }
    }

    public static void TeleportStop()
    {
        if (teleportCue.IsPlaying)
        {
            // After an immediate stop IsPlaying is false, so the next TeleportStart fetches a new
            // cue.
            teleportCue.Stop(AudioStopOptions.Immediate);
        }
    }

    public static void EngineStop()
    {
        // Pausing keeps the same cue resumable by EngineStart.
        if (shipEngineCue.IsPlaying)
            shipEngineCue.Pause();
    }

    /// <summary>
    /// The cues from here on have no sector check and play wherever anything is.
    /// </summary>
    public static void LevelUp()
    {
        soundBank.PlayCue("level-ding");
    }

    public static void MissionComplete()
    {
        soundBank.PlayCue("voice-mission-complete");
    }

    public static void Scan()
    {
        soundBank.PlayCue("scanner");
    }

    public static void MainMenuMusicStart()
    {
        // Plays the same cue as rotation track 21 but leaves nextBgMusicTrack unchanged.
        PlayMusicTrack("music-om-yaq-e");
    }
    public static void ButtonOnMouseOver()
    {
        soundBank.PlayCue("ui-button-on-hover");
    }
    public static void TypeCharacter()
    {
        // Typing reuses the hover cue.
        soundBank.PlayCue("ui-button-on-hover");
    }
    public static void ButtonOnClick()
    {
        soundBank.PlayCue("ui-button-on-press");
    }
    public static void DoNothing()
    {
        // Plays the same press cue as ButtonOnClick.
        soundBank.PlayCue("ui-button-on-press");
    }
    public static void UIMenuPresent()
    {
        soundBank.PlayCue("ui-menu-present");
    }
    public static void UIMenuHide()
    {
        soundBank.PlayCue("ui-menu-hide");
    }
    public static void UIError()
    {
        soundBank.PlayCue("ui-error");
    }

    public static void VoiceShieldDown() 
    {
        soundBank.PlayCue("voice-shield");
    }

    public static void VoiceArmorBreached()
    {
        soundBank.PlayCue("voice-armor");
    }

    public static void VoiceTeleport()
    {
        soundBank.PlayCue("voice-teleport");
    }

    public static void WarheadReady()
    {
        soundBank.PlayCue("warhead-ready");
    }

    public static void WarheadLaunch()
    {
        soundBank.PlayCue("warhead-launch");
    }
    public static void WarheadLaunchDistant(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        // The distant warhead cues use the sensor check, while WarheadLaunch and WarheadExplode
        // play unconditionally.
        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            soundBank.PlayCue("warhead-launch-distant");
        }
    }
	public static void WarheadExplode()
    {
        soundBank.PlayCue("warhead-explode");
    }
	public static void WarheadExplodeDistant(int sectorX, int sectorZ)
    {
        int xD = Math.Abs(sectorX - Globals.player.sectorX);
        int zD = Math.Abs(sectorZ - Globals.player.sectorZ);

        if (xD < SpatialHashManager.playerSensorRadius && zD < SpatialHashManager.playerSensorRadius)
        {
            soundBank.PlayCue("warhead-explode-distant");
        }
    }
}
