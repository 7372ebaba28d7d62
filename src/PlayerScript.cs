/*
 * Drives a balancing runner: input axes push a lean velocity, and that velocity integrates into a
 * clamped lean angle. The angle sets the ground scroll speed, the sideways run speed, the animator
 * parameters and the body rotation. Holding Jump charges a jump that is released as an upward
 * force. Leaning too far, overcharging or hitting an obstacle sets fall. A fall switches the body
 * to ragdoll physics once, saves the high score, applies screen effects and slow motion, flags the
 * camera and reloads the level.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {

    private Vector3 leanVector;
    public Vector3 leanVectorVelocity;

    public float speedXRun = 1;
    public float beginningRandomTorqueAdd = 3;
    public float leanControlStrength = 10;
    public bool fall = false;
    public float leanMaxToFall = 70;
    public float leanBackMaxToFall = 30;
    public float moveTextureXSpeed = 2;
    public MoveTexture groundTextureScript;
    private float textureSlowdownV;
    public float jumpSpeedFull = 15;
    private float currentJumpCharge;
    public float jumpBuildSpeed = 0.5f;

    private bool jumping;
    private bool rolling;

    private CapsuleCollider capsuleCollider;


    public Animator animator;
    public GameObject mesh;

    public Rigidbody[] joints;

    private bool haveSetIsKinematic;

    public float resetTimeAfterFall = 2.5f;
    public CameraScript cameraScript;

    public float cameraFOVSlowmo = 60;
    public float dampToSlowmo = 0.5f;
    private float slowmoDampV;
    public float slowmoScale = 0.3f;

    private float distance;

    public TextMesh scoreText;
    public TextMesh highscoreText;
    public TextMesh distanceText;

    public SepiaToneEffect SepiaStuff;
    public Vignetting VignStuff;

    private float highScore;


    public AudioClip lowJump;
    public AudioClip mediumJump;
    public AudioClip highJump;




    // Use this for initialization
    void Start()
    {

        // GetFloat returns 0 when no high score has been saved yet.
        highScore = PlayerPrefs.GetFloat("HighScore");

        // Time settings are global and a fall leaves them slowed, so a reloaded level restores
        // them here.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02F;

        capsuleCollider = this.gameObject.GetComponent<CapsuleCollider>();

    }

    // Update is called once per frame
    void Update()
    {



        leanVector += leanVectorVelocity * Time.deltaTime;
        // Each velocity axis is multiplied by 1 plus its lean's fraction of 90 degrees times
        // deltaTime, so the lean runs away faster the further it goes; at 45 degrees the factor is
        // 1 + 0.5 × deltaTime.
        leanVectorVelocity = new Vector3(leanVectorVelocity.x * (1 + (Mathf.InverseLerp(0, 90, Mathf.Abs(leanVector.x))) * Time.deltaTime), 0, leanVectorVelocity.z * (1 + Mathf.InverseLerp(0, 90, Mathf.Abs(leanVector.z)) * Time.deltaTime));

        // Vertical input tilts x and Horizontal tilts z with opposite sign, at leanControlStrength
        // per second.
        leanVectorVelocity += new Vector3(Input.GetAxis("Vertical"), 0, -Input.GetAxis("Horizontal")) * Time.deltaTime * leanControlStrength;

        // Only the angle is clamped to ±90; the velocity is left unbounded.
        leanVector = new Vector3(Mathf.Clamp(leanVector.x, -90, 90), 0, Mathf.Clamp(leanVector.z, -90, 90));




        if (!jumping && !fall)
        {
            // On the ground the scroll speed follows the forward lean, for example lean x -10
            // gives moveSpeed 20 with the default factor 2. During a jump the last speed is kept.
            groundTextureScript.moveSpeed = leanVector.x * -moveTextureXSpeed;
        }
        if (fall)
        {
            // After a fall the scroll eases to zero over about 0.4 s.
            groundTextureScript.moveSpeed = Mathf.SmoothDamp(groundTextureScript.moveSpeed, 0, ref textureSlowdownV, 0.4f);
        }
        if (!jumping && !fall)
        {
            if (Input.GetButton("Jump"))
            {
                // Charge grows at jumpBuildSpeed per second while Jump is held, so the default 0.5
                // reaches 1 after two seconds.
                currentJumpCharge += jumpBuildSpeed * Time.deltaTime;
            }
            if (Input.GetButtonUp("Jump"))
            {
                // Force is proportional to charge: charge below 0.2 picks jump animation 1, 0.2 up
                // to 0.5 picks 2, and 0.5 or more picks 3 and plays highJump if it is assigned.
                rigidbody.AddForce(0, jumpSpeedFull * currentJumpCharge, 0);
                
                if(currentJumpCharge < 0.2f){
                animator.SetInteger("jump", 1);
            }
            
                if(currentJumpCharge < 0.5f && currentJumpCharge >=0.2f){
                 animator.SetInteger("jump", 2);   
                }
                if(currentJumpCharge >=0.5f){
                  if(highJump){
                 audio.PlayOneShot(highJump);
                 
                  }
                 animator.SetInteger("jump", 3);   
                }
                
                
                animator.SetBool("jumping", true);
                // jumping blocks charging and lean-driven running until a Ground collision clears
                // it.
                currentJumpCharge = 0;
                jumping = true;

            }
            // Holding Jump past a charge of 1 without releasing counts as a fall.
            if (currentJumpCharge > 1)
            {
                rigidbody.angularVelocity = leanVectorVelocity * 0.2f;
                fall = true;
            }

        }
        if (!jumping)
        {
            // Outside a jump, the runner falls when either lean passes leanMaxToFall (70) in
            // either direction, or when the x lean drops below -leanBackMaxToFall (-30).
            if (Mathf.Abs(leanVector.x) > leanMaxToFall || Mathf.Abs(leanVector.z) > leanMaxToFall || leanVector.x < (-leanBackMaxToFall))
            {
                // Angular velocity is seeded from the lean velocity only on the frame fall first
                // becomes true.
                if (!fall)
                {
                    rigidbody.angularVelocity = leanVectorVelocity * 0.2f;
                }
                fall = true;

            }
        }
        // fall is never cleared in this script, so this block runs every frame until the level
        // reloads.
        if (fall)
        {
            rigidbody.freezeRotation = false;
            leanVector = Vector3.zero;
            leanVectorVelocity = Vector3.zero;
            jumping = false;

            // Runs once: the joints go non-kinematic, the mesh is detached and the animator stops,
            // so physics takes over the pose.
            if (!haveSetIsKinematic)
            {
                for (int i = 0; i < joints.Length; i++)
                {
                    joints[i].isKinematic = false;
                }
                mesh.transform.parent = null;
                animator.enabled = false;
                haveSetIsKinematic = true;
            }

            // The rounded distance is saved when it beats the value read at Start; highScore
            // itself stays unchanged, so the shown high score is that earlier value.
            if (groundTextureScript.distance > highScore)
            {
                PlayerPrefs.SetFloat("HighScore", Mathf.Round(groundTextureScript.distance));
            }
            distanceText.renderer.enabled = false;
            scoreText.text = "Distance: " + Mathf.Round(groundTextureScript.distance).ToString();
            highscoreText.text = "HighScore: " + highScore.ToString();

            if (SepiaStuff)
            {
                SepiaStuff.enabled = true;
            }
            if (VignStuff)
            {
                VignStuff.intensity = 7;
                VignStuff.chromaticAberration = 37;
            }

            // The countdown uses scaled time, so at slowmoScale 0.3 the default 2.5 lasts about
            // 8.3 real seconds.
            resetTimeAfterFall -= Time.deltaTime;
            if (resetTimeAfterFall <= 0 || Input.GetButtonDown("Jump") || Input.GetButtonDown("Fire1"))
            {
                Application.LoadLevel(Application.loadedLevel);
            }

            Time.timeScale = slowmoScale;
            // fixedDeltaTime scales with timeScale so physics steps stay 0.02 s of real time
            // apart.
            Time.fixedDeltaTime = 0.02F * Time.timeScale;

            cameraScript.fallen = true;


        }
        else
        {
            rigidbody.freezeRotation = true;
            if (!jumping)
            {
                // Side lean z drives x velocity, for example z 20 with speedXRun 1 gives -20;
                // during a jump the physics velocity is left alone.
                rigidbody.velocity = new Vector3(leanVector.z, 0, 0) * -speedXRun;
            }
            animator.SetFloat("speedX", leanVector.z);
            animator.SetFloat("speedZ", leanVector.x);
            transform.rotation = Quaternion.Euler(leanVector);
        }
        // Pins the body to z 0 every frame, whether or not it has fallen.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);

    }

    void OnCollisionEnter(Collision hit)
    {

        if (hit.transform.tag == "SideWall")
        {

            // A side wall clears the side lean and doubles its velocity, with the sign set by the
            // side: a velocity of 3 becomes -6 left of x 0 and 6 right of it.
            if (transform.position.x < 0)
            {
                leanVector = new Vector3(leanVector.x, 0, 0);
                leanVectorVelocity = new Vector3(leanVectorVelocity.x, 0, -Mathf.Abs(leanVectorVelocity.z * 2));
            }
            if (transform.position.x > 0)
            {
                leanVector = new Vector3(leanVector.x, 0, 0);
                leanVectorVelocity = new Vector3(leanVectorVelocity.x, 0, Mathf.Abs(leanVectorVelocity.z * 2));
            }
        }
        // Landing ends the jump and resets the animator's jump state.
        if (hit.transform.tag == "Ground")
        {
            animator.SetInteger("jump", 0);
            animator.SetBool("jumping", false);
            jumping = false;

        }
        // A hit on "Obsticle" sets fall, and the next Update handles it.
        if (hit.transform.tag == "Obsticle")
        {
            fall = true;
        }
    }





}
