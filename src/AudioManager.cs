using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// The CHILD class for Audio Manager. It extends Base Behavior which is the parent class.
/// It holds the game's sound sources and plays them through its static instance.
/// </summary>

public class AudioManager : BaseBehaviour
{
    /// <summary>
    /// All sources are assigned in the Inspector; every Play method needs its source set.
    /// </summary>
    [Header("Active Gun")]
    public AudioSource shootGun;

    public AudioSource reloadGun;

    [Header("Gun Fire Sounds")]
    public AudioSource dryFire;

    public AudioSource pistolFire;

    public AudioSource rifleFire;

    public AudioSource shotgunFire;

    public AudioSource eagleFire;

    public AudioSource revolverFire;

    public AudioSource launcherFire;

    [Header("Reload Sounds")]
    public AudioSource pistolReload;

    public AudioSource shotgunReload;

    public AudioSource m4Reload;

    public AudioSource revolverReload;

    public AudioSource launcherReload;

    [Header("Zombie Sounds")]
    public AudioSource[] zombieScreams;

    [Header("Knife Sounds")]
    public AudioSource knifeInitialize;
    
    public AudioSource knifeThrow;

    [Header("Pickups Sounds")]
    public AudioSource knifePickup;

    public AudioSource pickupAmmo;

    [Header("Death Sounds")]
    public AudioSource playerDead;

    public AudioSource femaleCiv;

    public AudioSource maleCiv;

    [Header("Secondary Sounds")]
    public AudioSource secondaryFire;

    public AudioSource secondaryExplode;

    public AudioSource laserShoot;

    /// <summary>
    /// Collected once in Awake. It includes any AudioSource on this object and on active children
    /// only; sources added later are not included.
    /// </summary>
    AudioSource[] stopSounds; // A list of the active children

    /// <summary>
    /// Only the sources that PauseSounds paused, so that unpausing does not start sounds that were
    /// already stopped.
    /// </summary>
    List<AudioSource> soundsPlaying = new List<AudioSource>(); // A list of which sounds are playing

    public static AudioManager instance; // A static reference for class

    private void Awake()
    {
        instance = this; // set the static reference
        stopSounds = GetComponentsInChildren<AudioSource>(); // get all the children
    }

    /// <summary>
    /// Stops all the children AudioSouces
    /// </summary>
    public void StopAcitveSounds()
    {
        foreach (AudioSource sound in stopSounds)
        {
            sound.Stop();
        }
    }

    /// <summary>
    /// Pauses or resumes depending on rClock.paused, so call it after the pause state changes. A
    /// second call while paused adds the same sources again; pausing them twice has no extra
    /// effect.
    /// </summary>
    public void PauseSounds()
    {
        if (GameManager.instance.rClock.paused)
        {
            foreach (AudioSource sound in stopSounds)
            {
                if (sound.isPlaying)
                    soundsPlaying.Add(sound);
            }
            foreach (AudioSource sound in soundsPlaying)
            {
                sound.Pause();
            }
        }
        else
        {
            foreach (AudioSource sound in soundsPlaying)
            {
                sound.UnPause();
            }
            // Cleared so the next pause records a fresh set.
            soundsPlaying.Clear();
        }
    }

    /// <summary>
    /// Play the Shoot Gun Sound
    /// </summary>
    public void ShootGunSound()
    {
        // Each Play method restarts its clip from the beginning, so rapid calls cut off the
        // previous play instead of overlapping it.
        if (shootGun.isPlaying)
        {
            shootGun.Stop();
        }
        shootGun.Play();
    }

    /// <summary>
    /// Play the Reload Gun Sound
    /// </summary>
    public void ReloadGunSound()
    {
        if (reloadGun.isPlaying)
        {
            reloadGun.Stop();
        }
        reloadGun.Play();
    }

    /// <summary>
    /// Play the Dry Fire Sound
    /// </summary>
    public void DryFireSound()
    {
        if (dryFire.isPlaying)
        {
            dryFire.Stop();
        }
        dryFire.Play();
    }

    /// <summary>
    /// Play the Pistol Reload Sound
    /// </summary>
    public void ReloadPistolSound()
    {
        if (pistolReload.isPlaying)
        {
            pistolReload.Stop();
        }
        pistolReload.Play();
    }

    /// <summary>
    /// Play the Shotgun Reload Sound
    /// </summary>
    public void ReloadShotgunSound()
    {
        if (shotgunReload.isPlaying)
        {
            shotgunReload.Stop();
        }
        shotgunReload.Play();
    }

    /// <summary>
    /// Play the M4 Reload Sound
    /// </summary>
    public void ReloadM4Sound()
    {
        if (m4Reload.isPlaying)
        {
            m4Reload.Stop();
        }
        m4Reload.Play();
    }

    /// <summary>
    /// Play the Revolver Reload Sound
    /// </summary>
    public void ReloadRevolver()
    {
        if (revolverReload.isPlaying)
        {
            revolverReload.Stop();
        }
        revolverReload.Play();
    }

    /// <summary>
    /// Play the Launcher Reload Sound
    /// </summary>
    public void ReloadLauncher()
    {
        if (launcherReload.isPlaying)
        {
            launcherReload.Stop();
        }
        launcherReload.Play();
    }

    /// <summary>
    /// Play the Knife Initialize (raise sound) 
    /// </summary>
    public void KnifeInitializeSound()
    {
        if (knifeInitialize.isPlaying)
        {
            knifeInitialize.Stop();
        }
        knifeInitialize.Play();
    }

    /// <summary>
    /// Play the Knife throw sound
    /// </summary>
    public void KnifeThrowSound()
    {
        if (knifeThrow.isPlaying)
        {
            knifeThrow.Stop();
        }
        knifeThrow.Play();
    }

    /// <summary>
    /// Play one of the random Zombie screaming sounds
    /// </summary>
    public void ZombieScreamsSound()
    {
        // All screams are stopped first so that only one plays at a time.
        foreach (AudioSource screamSound in zombieScreams)
        {
            screamSound.Stop();
        }
        // The int overload excludes the maximum: with 4 screams it returns 0 to 3. The array needs
        // at least one entry.
        int rand = Random.Range(0, zombieScreams.Length);
        zombieScreams[rand].Play();
    }

    /// <summary>
    /// Play the knife getting picked up sound
    /// </summary>
    public void KnifePickupSound()
    {
        if (knifePickup.isPlaying)
        {
            knifePickup.Stop();
        }
        knifePickup.Play();
    }

    /// <summary>
    /// Play the ammo pickup sound
    /// </summary>
    public void PickupAmmoSound()
    {
        if (pickupAmmo.isPlaying)
        {
            pickupAmmo.Stop();
        }
        pickupAmmo.Play();
    }

    /// <summary>
    /// Play the female worker screaming sounds
    /// </summary>
    public void FemaleCivSound()
    {
        if (femaleCiv.isPlaying)
        {
            femaleCiv.Stop();
        }
        femaleCiv.Play();
    }

    /// <summary>
    /// Play the male worker screaming sound
    /// </summary>
    public void MaleCivSound()
    {
        if (maleCiv.isPlaying)
        {
            maleCiv.Stop();
        }
        maleCiv.Play();
    }

    /// <summary>
    /// Play the Secondary Incendiary Sound
    /// </summary>
    public void SecondaryIncendiary()
    {
        if (secondaryFire.isPlaying)
        {
            secondaryFire.Stop();
        }
        secondaryFire.Play();
    }

    /// <summary>
    /// Play the Secondary Charge Explosion Sound
    /// </summary>
    public void SecondaryCharge()
    {
        if (secondaryExplode.isPlaying)
        {
            secondaryExplode.Stop();
        }
        secondaryExplode.Play();
    }
    
    /// <summary>
    /// Play the Secondary Laser Sound
    /// </summary>
    public void SecondaryLaser()
    {
        if (laserShoot.isPlaying)
        {
            laserShoot.Stop();
        }
        laserShoot.Play();
    }
}
