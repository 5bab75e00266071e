using UnityEngine;

public class PlayerShooting : MonoBehaviour {

    public int damagePerShot = 20;                  // The damage inflicted by each bullet.
	public float timeBetweenBullets = 0.15f;        // The time between each shot.
	public float range = 100f; 						// The distance the gun can fire.
	
	
    private float timer; 							// A timer to determine when to fire.
    private Ray shootRay;							// A ray from the gun end forwards.
	private RaycastHit shootHit;					// A raycast hit to get information about what was hit.
	private int shootableMask;						// A layer mask so the raycast only hits things on the shootable layer.
	private ParticleSystem gunParticles;            // Reference to the particle system.
	private LineRenderer gunLine;                   // Reference to the line renderer.
	private AudioSource gunAudio;                   // Reference to the audio source.
    /// <summary>
    /// Effects show for 0.2 of timeBetweenBullets, e.g. 0.15 times 0.2 gives 0.03 seconds.
    /// </summary>
    private float effectsDisplayTime = 0.2f;        // The proportion of the timeBetweenBullets that the effects will display for.
    private Light gunLight;                         // Reference to the light component.
    
    void Awake ()
    {
        // Create a layer mask for the Enemy layer.
        shootableMask = LayerMask.GetMask ("Enemy");
        
        // Set up the references.
        gunParticles = GetComponent<ParticleSystem> ();
        gunLine = GetComponent <LineRenderer> ();
        gunAudio = GetComponent<AudioSource> ();
        gunLight = GetComponent<Light> ();
    }
    
    
    void Update ()
    {
        // Add the time since Update was last called to the timer.
        timer += Time.deltaTime;
        
        // If the timer has exceeded the proportion of timeBetweenBullets that the effects should be displayed for...
        if(timer >= timeBetweenBullets * effectsDisplayTime)
        {
            // ... disable the effects.
            DisableEffects ();
        }
    }
    
    
    public  void DisableEffects ()
    {
        // Disable the line renderer and the light.
        gunLine.enabled = false;
        gunLight.enabled = false;
    }
    
    
    /// <summary>
    /// The line is drawn to 1 unit above the enemy; shootRay is set up but not cast here, so no
    /// damage is dealt by this method.
    /// </summary>
    public void Shoot (GameObject Enemy)
    {
        // Reset the timer.
        timer = 0f;
        
        // Play the gun shot audio and enable the light.
        gunAudio.Play ();
        gunLight.enabled = true;
        
        // Stop the particles from playing if they were, then start the particles.
        gunParticles.Stop ();
        gunParticles.Play ();
        
        // Enable the line renderer and set it's first position to be the end of the gun.
        gunLine.enabled = true;
        gunLine.SetPosition (0, transform.position);
        
        // Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
        shootRay.origin = transform.position;
        shootRay.direction = transform.forward;

            // Set the second position of the line renderer just above the enemy.
            gunLine.SetPosition (1, new Vector3(Enemy.transform.position.x,Enemy.transform.position.y+1,Enemy.transform.position.z));

    }
}
