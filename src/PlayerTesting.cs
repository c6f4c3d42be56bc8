/*
 * Test harness that drives a character Animator from UI buttons. Start wires each button to a
 * handler and pushes the initial weapon type and title. Previous and next wrap weaponType around
 * the range 0 to 12 and refresh both. ShootGun and ReloadGun set the matching animator bool and
 * lock the shoot button; ShotComplete, ReloadComplete or ShotgunReload unlock it again, and these
 * public completion methods are not wired to any button here.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerTesting : MonoBehaviour
{
    public Animator anim;

    public AudioSource shootSound;
    public AudioSource reloadSound;

    public Button updateButton;
    public Button shootButton;
    public Button reloadButton;
    public Button previousButton;
    public Button nextButton;
    public Text weaponTypeText;

    /// <summary>
    /// Range limits inspector input to the same 0 to 12 span that the wrap logic and the title
    /// switch use.
    /// </summary>
    [Range(0, 12)]
    public int weaponType;
    public bool shoot;
    public bool reload;

    /// <summary>
    /// Counts the shells loaded in the current shotgun reload; ReloadGun resets it to 0.
    /// </summary>
    int shotgunReloaded;


	void Start ()
    {
        updateButton.onClick.AddListener(UpdateSettings);
        shootButton.onClick.AddListener(ShootGun);
        reloadButton.onClick.AddListener(ReloadGun);
        nextButton.onClick.AddListener(NextWeapon);
        previousButton.onClick.AddListener(PreviousWeapon);

        UpdateSettings();
        WeaponTypeTitle();
    }

    // Updates animation based on weapon type.
    void UpdateSettings()
    {
        anim.SetInteger("WeaponType_int", weaponType);
        // Types 0 and 1 (no weapon and pistol in the title switch) face head and body straight
        // ahead; every other type turns the head to -0.6 and the body to 0.6.
        switch (weaponType)
        {
            case 0:
            case 1:
                anim.SetFloat("Head_Horizontal_f", 0.0f);
                anim.SetFloat("Body_Horizontal_f", 0.0f);
                break;

            default:
                anim.SetFloat("Head_Horizontal_f", -0.6f);
                anim.SetFloat("Body_Horizontal_f", 0.6f);
                break;
        }
    }

    //Shoots gun.
    public void ShootGun()
    {
        Debug.Log("Player Shoots");
        // The button stays locked until ShotComplete re-enables it, so shots cannot overlap.
        shootButton.interactable = false;
        shoot = true;
        anim.SetBool("Shoot_b", shoot);
    }

    //Tells the game gun is done shooting.
    public void ShotComplete()
    {
        shootButton.interactable = true;
        shoot = false;
        anim.SetBool("Shoot_b", shoot);
    }

    //Player reloads gun.
    public void ReloadGun()
    {
        // Type 4 is the shotgun in WeaponTypeTitle, and its load counter restarts before each
        // reload.
        if (weaponType == 4)
        {
            shotgunReloaded = 0;
            anim.SetInteger("ShotgunLoading_int", shotgunReloaded);
        }

        // Shooting stays blocked until ReloadComplete runs or ShotgunReload reaches its fourth
        // shell.
        shootButton.interactable = false;
        reload = true;
        anim.SetBool("Reload_b", reload);
    }

    //Tells game gun is done reloading.
    public void ReloadComplete()
    {
        shootButton.interactable = true;
        reload = false;
        anim.SetBool("Reload_b", reload);
    }

    //Only for shotgun.
    public void ShotgunReload()
    {
        Debug.Log("Shotgun Reloading");
        shotgunReloaded++;
        anim.SetInteger("ShotgunLoading_int", shotgunReloaded);
        // Example: the fourth call makes the counter 4 and ends the reload; once reload is false,
        // further calls only raise the counter.
        if (shotgunReloaded >= 4 && reload)
        {
            shootButton.interactable = true;
            reload = false;
            anim.SetBool("Reload_b", reload);
        }
    }

    //Changes to previous weaponType.
    void PreviousWeapon()
    {

        // Wraps around: stepping back from 0 goes to 12.
        if (weaponType <= 0)
        {
            weaponType = 12;
        }
        else
        {
            weaponType--;
        }
        WeaponTypeTitle();
        UpdateSettings();
    }

    //Changes to the next weaponType.
    void NextWeapon()
    {
        // Wraps around: stepping forward from 12 returns to 0.
        if (weaponType >= 12)
        {
            weaponType = 0;
        }
        else
        {
            weaponType++;
        }
        // Title and animator are both refreshed so the text and pose stay in step.
        WeaponTypeTitle();
        UpdateSettings();
    }

    //Updates title based of weaponType
    void WeaponTypeTitle()
    {
        switch (weaponType)
        {
            case 0:
                weaponTypeText.text = "No Weapon";
                break;
            case 1:
                weaponTypeText.text = "Pistol";
                break;
            case 2:
                weaponTypeText.text = "Assult Rifle 01";
                break;
            case 3:
                weaponTypeText.text = "Assult Rifle 02";
                break;
            case 4:
                weaponTypeText.text = "Shotgun";
                break;
            case 5:
                weaponTypeText.text = "SniperRifle";
                break;
            case 6:
                weaponTypeText.text = "Rifle";
                break;
            case 7:
                weaponTypeText.text = "SubMachineGun";
                break;
            case 8:
                weaponTypeText.text = "RPG";
                break;
            case 9:
                weaponTypeText.text = "MiniGun";
                break;
            case 10:
                weaponTypeText.text = "Grenades";
                break;
            case 11:
                weaponTypeText.text = "Bow";
                break;
            case 12:
                weaponTypeText.text = "Melee";
                break;
            // Values outside 0 to 12 leave the previous title unchanged.
            default:
                break;
        }
    }
}
