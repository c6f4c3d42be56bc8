/*
 * Drives the player character: each frame it moves along local x, eases z toward zMoveTo, reads
 * swipe and keyboard input, and keeps the ammo text and low-ammo flag current. CharacterSelection
 * must run first, because it picks the mesh, animator, fire point, line renderer and weapon stats
 * that Update, ShootingRay and the reload methods read. Shooting, reloading and swapping disable
 * the shoot button, and ShotComplete, ReloadComplete or the SelectedWeapon coroutine enable it
 * again. Touching an enemy freezes the player and starts the defeat sequence; EndGame and
 * ContinueGame then stop and resume play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Playables;
using System.Collections;

public class PlayerController : MoveController {

    [Header("Player Director")]
    [Tooltip("Player Killed Animation"), Space(5)]
    public PlayableDirector killed;
    [Tooltip("Player Continues Animation")]
    public PlayableDirector continued;

    [Tooltip("Enemy that killed Player")]
    public EnemyController killerZombie;

    [Header("Character Meshs and Animators"), Space(10)]
    [Tooltip("Ranger Mesh"), Space(5)]
    public GameObject rangerMesh;
    [Tooltip("Ranger Animator")]
    public Animator rangerAnim;

    [Tooltip("Commando Mesh")]
    public GameObject commandoMesh;
    [Tooltip("Commando Animator")]
    public Animator commandoAnim;

    [Tooltip("Merc Mesh")]
    public GameObject mercMesh;
    [Tooltip("Merc Animator")]
    public Animator mercAnim;

    [Tooltip("Survivor Mesh")]
    public GameObject survivorMesh;
    [Tooltip("Survivor Animator")]
    public Animator survivorAnim;

    [Tooltip("Biker Mesh")]
    public GameObject bikerMesh;
    [Tooltip("Biker Animator")]
    public Animator bikerAnim;

    [Tooltip("Grunt Mesh")]
    public GameObject gruntMesh;
    [Tooltip("Grunt Animator")]
    public Animator gruntAnim;

    [Tooltip("Scout Mesh")]
    public GameObject scoutMesh;
    [Tooltip("Scout Animator")]
    public Animator scoutAnim;

    [Tooltip("Hunter Mesh")]
    public GameObject hunterMesh;
    [Tooltip("Hunter Animator")]
    public Animator hunterAnim;

    /// <summary>
    /// Stays 0 until CharacterSelection sets 7.5, so the player stands still before a character is
    /// chosen. It is zeroed again on death and in EndGame.
    /// </summary>
    private float moveSpeed;

    [Header("Gun Objects"), Space(10)]
    [Tooltip("Transform used to create pistol bullets"), Space(5)]
    public Transform pistolFirepoint;
    [Tooltip("Transform used to create minigun bullets")]
    public Transform rifleFirepoint;
    [Tooltip("Array of all weapons")]
    public WeaponObject[] weapons;
    [Tooltip("Current Equiped Weapon")]
    public int currentWeapon;
    [Tooltip("Fire Ammo")]
    public WeaponEffects incendiaryRounds;
    [Tooltip("Explosive Ammo")]
    public WeaponEffects explosiveRounds;
    [Tooltip("Laser Ammo")]
    public WeaponEffects laserRounds;
    [Tooltip("Fire Button")]
    public Button shootButton;
    [Tooltip("Reload Button")]
    public Button reloadButton;
    [Tooltip("Explosion Effects")]
    public GameObject explosion;

    private bool haveExplosives;

    /// <summary>
    /// Weapon type from the selected WeaponObject. SelectedWeapon poses types 1 to 4 and 13, the
    /// knife, and ReloadGun treats type 4 specially.
    /// </summary>
    private int wType;
    private int damagePerHit;
    /// <summary>
    /// Rounds in the clip. Shooting calls ShootingRay only while this is above zero.
    /// </summary>
    private uint ammo;
    /// <summary>
    /// Reserve rounds outside the clip. ReloadGun and ReloadComplete move rounds between this and
    /// ammo.
    /// </summary>
    private uint carriedAmmo;
    /// <summary>
    /// Clip size of the selected weapon. Update and OnTriggerEnter also use it as the low-ammo
    /// threshold and the pickup unit.
    /// </summary>
    private uint reloadAmmo;

    private bool shoot;
    private bool reload;

    /// <summary>
    /// Count shells loaded so far during a multi-step reload. Both counters drive the same animator
    /// integer.
    /// </summary>
    private int shotgunReloaded;
    private int launcherReloaded;

    /// <summary>
    /// Hitscan reach in world units. The same value sets how far the tracer is drawn on a miss.
    /// </summary>
    private int rayRange = 60;
    private Ray shootRay;
    private RaycastHit shootHit;
    private int shootableMask;
    private LineRenderer gunLine;
    /// <summary>
    /// Seconds the tracer line stays visible before TurnLineOff hides it.
    /// </summary>
    private float displayTime = 0.1f;

    [Header("Melee Objects"), Space(10)]
    [Tooltip("Knife GameObject to be thrown"), Space(5)]
    public GameObject knifeObject;
    [Tooltip("Amount of knifes carried")]
    public int knifeAmmo = 2;

    [Header("Special Weapons"), Space(10)]
    [Tooltip("Special Weapon Object")]
    public WeaponEffects[] weaponEffects;
    [Tooltip("Amount of ammo for Special Weapon")]
    public int specialAmmo;
    /// <summary>
    /// Either pistolFirepoint or rifleFirepoint, chosen per character. Shots and thrown knives
    /// start here, and its LineRenderer becomes gunLine.
    /// </summary>
    private Transform firePoint;

    [HideInInspector]
    public Animator anim;
    [HideInInspector]
    public bool melee;
    [HideInInspector]
    public bool needsBullets;

    /// <summary>
    /// Update writes the low-ammo flag only while this is true. CharacterSelection and ContinueGame
    /// set it, and EndGame clears it.
    /// </summary>
    private bool characterActive;

    private bool taptic;

    void Awake() {
        shootableMask = LayerMask.GetMask("Shootable");
    }

    void Start() {
        taptic = GameManager.instance.tapticCompatible;

        // The button is the main input path. The S key only reaches Shooting while the button is
        // interactable, so both respect the same lock.
        shootButton.onClick.AddListener(Shooting);
        reloadButton.onClick.AddListener(ReloadGun);
    }

    void Update() {
        
        if (characterActive) {
            // && binds tighter than ||, so this reads as reserve below one clip while using the
            // gun, or fewer than two knives while in melee. For example, a 12-round clip with 10
            // in reserve counts as low ammo.
            if (carriedAmmo < reloadAmmo && !melee || knifeAmmo < 2 && melee) {
                GameManager.instance.lowAmmo = true;
            }
            else {
                GameManager.instance.lowAmmo = false;
            }
        }

        if (!melee) {
            GameManager.instance.playerAmmo.text = ammo + " / " + carriedAmmo;
        }
        else {
            GameManager.instance.playerAmmo.text = knifeAmmo + " / 2 ";
        }
        
        needsBullets = carriedAmmo < reloadAmmo;

        // Constant forward run along the player's local x.
        transform.Translate(moveSpeed * myTime.deltaTime, 0, 0);
        // Each frame z closes a fraction moveSpeed*1.5*deltaTime of the gap to zMoveTo. At 7.5 and
        // a 0.02 s frame that is 22.5% of the remaining distance, and at speed 0 z does not move.
        transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Lerp(transform.position.z, zMoveTo, moveSpeed * 1.5f * myTime.deltaTime));

        // Swipe lanes change only while the gameplay screen is active. The arrow keys below have
        // no such check.
        if (MobileInput.instance.SwipeUp && GameManager.instance.gameplayScreen.activeSelf) {
            MoveUp();
        }

        if (MobileInput.instance.SwipeDown && GameManager.instance.gameplayScreen.activeSelf) {
            MoveDown();
        }

        // Swapping is blocked during a reload so the reload state is not interrupted. The anim
        // null check covers frames before a character is chosen.
        if (MobileInput.instance.SwipeBack && anim != null && !anim.GetBool("Reload_b")) {
            SwapWeapons();
        }

        // Keyboard Control
        if (Input.GetKeyDown(KeyCode.UpArrow)) {
            MoveUp();
        }
        if (Input.GetKeyDown(KeyCode.DownArrow)) {
            MoveDown();
        }

        if (Input.GetKeyDown(KeyCode.W) && anim != null && !anim.GetBool("Reload_b")) {
            SwapWeapons();
        }

        if (Input.GetKeyDown(KeyCode.S) && anim != null && shootButton.IsInteractable()) {
            Shooting();
        }
        if (Input.GetKeyDown(KeyCode.R)) {
            ReloadGun();
        }
    }

    /// <summary>
    /// Locks the button first. With the gun out it fires if the clip has rounds; otherwise it
    /// dry-fires, then reloads if reserve remains, or else switches to the knife if any are left.
    /// The melee branch only starts the throw animation, and KnifeThrow spawns the knife.
    /// </summary>
    public void Shooting() {
        shootButton.interactable = false;
        // Melee state is read from the shared weapon animator rather than the melee field, though
        // SwapWeapons keeps the two in step.
        if (!GameManager.instance.weaponAnim.GetBool("Melee_b")) {
            if (ammo > 0) {
                ShootingRay();
                AudioManager.instance.ShootGunSound();
            }
            else {
                AudioManager.instance.DryFireSound();

                if (carriedAmmo > 0) {
                    ReloadGun();
                }
                else if (knifeAmmo > 0) {
                    SwapWeapons();
                }
            }
        }
        else if (knifeAmmo > 0) {
            anim.SetBool("Shoot_b", true);
        }
    }

    /// <summary>
    /// Draws a tracer from the line renderer's own position and casts a ray from the fire point
    /// along transform.right, against the Shootable layer only, up to rayRange.
    /// </summary>
    public void ShootingRay() {

        gunLine.enabled = true;
        gunLine.SetPosition(0, gunLine.transform.position);

        shootRay.origin = firePoint.transform.position;
        shootRay.direction = transform.right;

        if (Physics.Raycast(shootRay, out shootHit, rayRange, shootableMask)) {
            if (shootHit.collider.CompareTag("Enemy")) {
                EnemyController e = shootHit.collider.GetComponent<EnemyController>();
                // Enemy damage goes through SecondaryEffects, so the current ammo type decides how
                // damage is applied.
                SecondaryEffects(e, shootHit.point);
            }
            else if (shootHit.collider.CompareTag("Civilian")) {
                CivilianRunAway c = shootHit.collider.GetComponent<CivilianRunAway>();
                c.ReduceHealth(damagePerHit, shootHit.point);
                // Civilians take plain damage with no ammo-type effect, and a coroutine named
                // CivDieCo is started on the civilian itself.
                c.StartCoroutine("CivDieCo");
            }

            gunLine.SetPosition(1, shootHit.point);
            // The explosion spawns on any shootable hit, not only on enemies or civilians.
            if (haveExplosives) {
                Instantiate(explosion, shootHit.point, transform.rotation);
            }

            if (taptic) {
                TapticStrength(weapons[currentWeapon].tapticVib);
            }
        }
        else {
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * rayRange);

            if (taptic) {
                TapticStrength(weapons[currentWeapon].tapticVib);
            }
        }

        // Taptic feedback fires on both hit and miss, and the tracer is hidden after displayTime
        // by name-based Invoke.
        Invoke("TurnLineOff", displayTime);

        ammo--;
        shoot = true;
        // Shoot_b stays true until ShotComplete clears it and re-enables the button.
        anim.SetBool("Shoot_b", shoot);
    }

    /// <summary>
    /// Picks the damage path from the global ammo type. Laser folds its extra damage into this
    /// single hit, while incendiary and explosive pass it on for later delivery. With damagePerHit
    /// 20 and laser additionalDamage 30, the enemy takes 50 at once.
    /// </summary>
    private void SecondaryEffects(EnemyController e, Vector3 _hit) {
        switch (GameManager.instance.currentAmmo) {
            case GameManager.AmmoType.Normal:
                Debug.Log("Ammo is Normal Type");
                e.ReduceHealth(damagePerHit, _hit);
                break;
            case GameManager.AmmoType.Incendary:
                Debug.Log("Ammo is Incedary Type");
                e.ReduceHealthIncendiary(damagePerHit, _hit, incendiaryRounds.effect, incendiaryRounds.additionalDamage);
                break;
            case GameManager.AmmoType.Explosive:
                Debug.Log("Ammo is Explosive Type");
                e.ReduceHealthExplosion(damagePerHit, _hit, explosiveRounds.effect, explosiveRounds.additionalDamage);
                break;
            case GameManager.AmmoType.Laser:
                Debug.Log("Ammo is Laser Type");
                e.ReducedHealthLaser(damagePerHit + laserRounds.additionalDamage, _hit, laserRounds.effect);
                break;
        }
    }

    /// <summary>
    /// Matching is exact and case-sensitive. Any other string only logs and produces no vibration.
    /// </summary>
    private void TapticStrength(string _strength) {
        switch (_strength) {
            case "Light":
                TapticEngine.TriggerLight();
                break;
            case "Medium":
                TapticEngine.TriggerMedium();
                break;
            case "Heavy":
                TapticEngine.TriggerHeavy();
                break;
            default:
                Debug.Log("tapticVib is misspelled");
                break;
        }
    }

    public void TurnLineOff() {
        gunLine.enabled = false;
    }

    public void ShotComplete() {
        shootButton.interactable = true;
        shoot = false;
        anim.SetBool("Shoot_b", shoot);
    }

    /// <summary>
    /// Returns the clip's remaining rounds to reserve so that ReloadComplete can refill from one
    /// pool. With 3 in the clip and 20 in reserve, reserve becomes 23 and the clip 0. With an empty
    /// reserve nothing changes and the button is unlocked at once. For type 4 the shell counter is
    /// reset either way.
    /// </summary>
    public void ReloadGun() {
        shootButton.interactable = false;
        if (wType == 4) {
            shotgunReloaded = 0;
            anim.SetInteger("ShotgunLoading_int", shotgunReloaded);
        }
        if (carriedAmmo > 0) {
            reload = true;
            anim.SetBool("Reload_b", reload);
            carriedAmmo += ammo;
            ammo = 0;
        }
        else {
            shootButton.interactable = true;
        }
    }

    /// <summary>
    /// Fills a full clip when reserve allows, otherwise takes what is left. With a 12-round clip
    /// and 23 in reserve the result is 12/11, and with only 5 in reserve it is 5/0.
    /// </summary>
    public void ReloadComplete() {
        if (carriedAmmo >= reloadAmmo) {
            ammo = reloadAmmo;
            carriedAmmo -= reloadAmmo;
        }
        else {
            ammo = carriedAmmo;
            carriedAmmo = 0;
        }

        shootButton.interactable = true;
        reload = false;
        anim.SetBool("Reload_b", reload);
    }

    /// <summary>
    /// Each call loads one shell and updates the animator. The fourth call completes the reload,
    /// but only while reload is still true.
    /// </summary>
    public void ShotgunReloadComplete() {
        shotgunReloaded++;
        anim.SetInteger("ShotgunLoading_int", shotgunReloaded);

        if (shotgunReloaded >= 4 && reload) {
            shotgunReloaded = 0;
            ReloadComplete();
        }
    }

    /// <summary>
    /// Same stepping as the shotgun, using the shotgun's animator integer, but it completes after
    /// six steps.
    /// </summary>
    public void LauncherReloadCompete() {
        launcherReloaded++;
        anim.SetInteger("ShotgunLoading_int", launcherReloaded);

        if (launcherReloaded >= 6 && reload) {
            launcherReloaded = 0;
            ReloadComplete();
        }
    }

    /// <summary>
    /// Toggles melee on the shared weapon animator and mirrors it into melee. Value 13 selects the
    /// knife pose.
    /// </summary>
    private void SwapWeapons() {
        
        GameManager.instance.weaponAnim.SetBool("Melee_b", !GameManager.instance.weaponAnim.GetBool("Melee_b"));
        melee = GameManager.instance.weaponAnim.GetBool("Melee_b");

        if (GameManager.instance.weaponAnim.GetBool("Melee_b")) {
            StartCoroutine("SelectedWeapon", 13);
            AudioManager.instance.KnifeInitializeSound();
        }
        else {
            StartCoroutine("SelectedWeapon", wType);
        }

        // StartCoroutine runs SelectedWeapon up to its first wait before returning, so this lock
        // lands first. The coroutine then re-enables the button 0.5 s later.
        shootButton.interactable = false;
    }

    /// <summary>
    /// Does not check knifeAmmo itself; Shooting allows the throw animation only when knives
    /// remain.
    /// </summary>
    public void KnifeThrow() {
        Instantiate(knifeObject, firePoint.position, firePoint.rotation);
        knifeAmmo--;
        AudioManager.instance.KnifeThrowSound();
    }

    /// <summary>
    /// Hides every mesh first so that only the matched character's mesh shows. An unmatched name
    /// leaves all meshes hidden and keeps the previous anim, firePoint and currentWeapon.
    /// </summary>
    public void CharacterSelection(string _character) {

        rangerMesh.SetActive(false);
        commandoMesh.SetActive(false);
        mercMesh.SetActive(false);
        survivorMesh.SetActive(false);
        bikerMesh.SetActive(false);
        gruntMesh.SetActive(false);
        scoutMesh.SetActive(false);
        hunterMesh.SetActive(false);

        switch (_character) {
            case "The Ranger":
                rangerMesh.SetActive(true);
                anim = rangerAnim;
                currentWeapon = 0;
                firePoint = pistolFirepoint;

                AudioManager.instance.shootGun = AudioManager.instance.pistolFire;
                AudioManager.instance.reloadGun = AudioManager.instance.pistolReload;
                break;
            case "The Merc":
                mercMesh.SetActive(true);
                anim = mercAnim;
                currentWeapon = 1;
                firePoint = rifleFirepoint;

                AudioManager.instance.shootGun = AudioManager.instance.shotgunFire;
                AudioManager.instance.reloadGun = AudioManager.instance.shotgunReload;
                break;
            case "The Commando":
                commandoMesh.SetActive(true);
                anim = commandoAnim;
                currentWeapon = 2;
                firePoint = rifleFirepoint;

                AudioManager.instance.shootGun = AudioManager.instance.rifleFire;
                AudioManager.instance.reloadGun = AudioManager.instance.m4Reload;
                break;
            case "The Survivor":
                survivorMesh.SetActive(true);
                anim = survivorAnim;
                currentWeapon = 3;
                firePoint = pistolFirepoint;

                AudioManager.instance.shootGun = AudioManager.instance.eagleFire;
                AudioManager.instance.reloadGun = AudioManager.instance.pistolReload;
                break;
            case "The Biker":
                bikerMesh.SetActive(true);
                anim = bikerAnim;
                currentWeapon = 4;
                firePoint = pistolFirepoint;

                AudioManager.instance.shootGun = AudioManager.instance.revolverFire;
                AudioManager.instance.reloadGun = AudioManager.instance.revolverReload;
                break;
            case "The Grunt":
                gruntMesh.SetActive(true);
                anim = gruntAnim;
                currentWeapon = 5;
                firePoint = rifleFirepoint;

                AudioManager.instance.shootGun = AudioManager.instance.launcherFire;
                AudioManager.instance.reloadGun = AudioManager.instance.launcherReload;
                break;
            case "The Scout":
                scoutMesh.SetActive(true);
                anim = scoutAnim;
                currentWeapon = 6;
                firePoint = rifleFirepoint;

                AudioManager.instance.shootGun = AudioManager.instance.shotgunFire;
                AudioManager.instance.reloadGun = AudioManager.instance.shotgunReload;
                break;
            case "The Hunter":
                hunterMesh.SetActive(true);
                anim = hunterAnim;
                currentWeapon = 7;
                firePoint = pistolFirepoint;

                AudioManager.instance.shootGun = AudioManager.instance.pistolFire;
                AudioManager.instance.reloadGun = AudioManager.instance.pistolReload;
                break;
        }

        // Everything below reads the chosen weapon entry, so it must run after the switch has set
        // currentWeapon and firePoint.
        gunLine = firePoint.GetComponent<LineRenderer>();
        wType = weapons[currentWeapon].weaponType;
        haveExplosives = weapons[currentWeapon].haveExplosives;
        StartCoroutine("SelectedWeapon", wType);
        damagePerHit = weapons[currentWeapon].damage;
        reloadAmmo = weapons[currentWeapon].clipSize;
        anim.SetFloat("Speed_f", 1);
        anim.SetFloat("ShootSpeed_f", weapons[currentWeapon].shootDelay);
        anim.SetFloat("ReloadSpeed_f", weapons[currentWeapon].reloadDelay);

        moveSpeed = 7.5f;

        ammo = reloadAmmo;
        // Starts with a full clip and three clips in reserve. A 12-round clip gives 12/36.
        carriedAmmo = ammo * 3;

        characterActive = true;
    }

    /// <summary>
    /// Sets the weapon type and a head and body aim pose for the given type. An unlisted type
    /// leaves the animator unchanged but still unlocks the button after 0.5 s.
    /// </summary>
    IEnumerator SelectedWeapon(int _weapon) {

        switch (_weapon) {
            case 1:
                anim.SetInteger("WeaponType_int", _weapon);
                anim.SetFloat("Head_Horizontal_f", 0);
                anim.SetFloat("Head_Vertical_f", 0.2f);
                anim.SetFloat("Body_Vertical_f", 0.2f);
                anim.SetFloat("Body_Horizontal_f", 0);
                break;
            case 2:
            case 3:
                anim.SetInteger("WeaponType_int", _weapon);
                anim.SetFloat("Head_Horizontal_f", -0.6f);
                anim.SetFloat("Head_Vertical_f", 0);
                anim.SetFloat("Body_Vertical_f", 0.1f);
                anim.SetFloat("Body_Horizontal_f", 0.6f);
                break;
            case 4:
                anim.SetInteger("WeaponType_int", _weapon);
                anim.SetFloat("Head_Horizontal_f", -0.7f);
                anim.SetFloat("Head_Vertical_f", 0);
                anim.SetFloat("Body_Vertical_f", 0.3f);
                anim.SetFloat("Body_Horizontal_f", 0.6f);
                break;
            case 13:
                anim.SetInteger("WeaponType_int", _weapon);
                anim.SetFloat("Head_Horizontal_f", 0);
                anim.SetFloat("Head_Vertical_f", 0.2f);
                anim.SetFloat("Body_Vertical_f", 0.2f);
                anim.SetFloat("Body_Horizontal_f", 0);
                break;
        }

        yield return myTime.WaitForSeconds(0.5f);
        shootButton.interactable = true;
    }

    /// <summary>
    /// Pickups disable their collider before the delayed Destroy, so the same box cannot trigger
    /// again during the 0.1 s delay.
    /// </summary>
    void OnTriggerEnter(Collider col) {
        switch (col.tag) {
            case "AmmoBox":
                col.enabled = false;
                // Each ammo box adds three clips to reserve, with no cap.
                carriedAmmo += reloadAmmo * 3;
                AudioManager.instance.PickupAmmoSound();
                Destroy(col.gameObject, 0.1f);
                break;
            case "KnifePickup":
                // At full knives the pickup is left in place for later.
                if (knifeAmmo < 2) {
                    AudioManager.instance.KnifePickupSound();
                    col.enabled = false;
                    knifeAmmo++;
                    Destroy(col.gameObject, 0.1f);
                }
                break;
            case "Enemy":
                // The killer is kept so that ContinueGame can strip its EnemyController.
                killerZombie = col.gameObject.GetComponent<EnemyController>();
                AudioManager.instance.StopAcitveSounds();
                killed.Play();
                shootButton.interactable = false;

                moveSpeed = 0;
                GameManager.instance.gameOverMessage.text = "You Died";
                GameManager.instance.StartCoroutine("DefeatedDeadCo");
                break;
        }
    }

    public void EndGame() {
        // Also stops any pending SelectedWeapon unlock. Every enemy is halted and its colliders
        // turned off.
        StopAllCoroutines();
        EnemyController[] enemies = FindObjectsOfType<EnemyController>();
        foreach (EnemyController e in enemies) {
            e.moveSpeed = 0;
            foreach (Collider c in e.myCollider) {
                c.enabled = false;
            }
        }

        characterActive = false;

        anim.SetFloat("Speed_f", 0);
        anim.SetInteger("WeaponType_int", 0);
        moveSpeed = 0;
    }

    public IEnumerator ContinueGame(float _delay) {
        // Removes only the EnemyController component from the killer; its GameObject stays.
        Destroy(killerZombie.GetComponent<EnemyController>());

        anim.SetFloat("Speed_f", 1);
        // Restores the knife or gun pose that was active before death.
        anim.SetInteger("WeaponType_int", melee ? 13 : wType);

        shootButton.interactable = true;

        GameManager.instance.pauseButton.interactable = true;

        // Uses Unity's WaitForSeconds rather than myTime, so this delay runs on Unity's scaled
        // time.
        yield return new WaitForSeconds(_delay);

        Chronos.Clock eClock = Chronos.Singleton<Chronos.Timekeeper>.instance.Clock("Enemy");
        // Restores normal speed for the Chronos clock named Enemy.
        eClock.localTimeScale = 1;

        // Toggles the gameplay screen, so the result depends on its state when the call arrives.
        GameManager.instance.gameplayScreen.SetActive(!GameManager.instance.gameplayScreen.activeSelf);

        EnemyController[] enemies = FindObjectsOfType<EnemyController>();
        foreach (EnemyController e in enemies) {
            // Enemies resume their startMoveSpeed and their deathBox. Colliders disabled in
            // EndGame are not re-enabled here.
            e.moveSpeed = e.startMoveSpeed;
            e.deathBox.enabled = true;
        }

        characterActive = true;

        moveSpeed = 7.5f;
    }
}
