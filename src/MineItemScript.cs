/*
 * Runs a mine object through spawning and removal. onSpawn places the mine, stores its row, column
 * and damage, and turns its renderer and collider on. onRecycle hides the mine, starts particles
 * and waits 1.5 seconds, while onSimpleRecycle waits zero seconds and does not start particles.
 * Both paths end in disableItem, which raises OnMineRecycled with the stored cell, stops particles
 * and calls Recycle.
 */
using System.Collections;
using UnityEngine;

public class MineItemScript : MonoBehaviour
{
    //Managed properties
    private int row;
    private int col;
    private float damage;

    //Particle references
    public ParticleEmitter particles;
    private float recycleWait;

    /// <summary>
    /// The event is static, so one set of subscribers hears about every mine, and it receives the
    /// row and column last given to onSpawn.
    /// </summary>
    public static event System.Action<int, int> OnMineRecycled;

    public void onSpawn(int pRow, int pCol, float pDamage, Vector3 pos)
    {
        transform.position = pos;
        row = pRow;
        col = pCol;
        damage = pDamage;

        name = "Mine";

        //activate mesh and collider
        renderer.enabled = true;
        collider.enabled = true;
    }

    public void onRecycle()
    {
        //deactivate mesh and collider
        renderer.enabled = false;
        collider.enabled = false;

        //enable particles
        particles.emit = true;

        //start disable countdown
        recycleWait = 1.5f;

        StartCoroutine("disableItem");
    }

    public void onSimpleRecycle()
    {
        // This path leaves the renderer and collider as they are, but disableItem still turns
        // emission off.
        recycleWait = 0f;
        StartCoroutine("disableItem");
    }

    private IEnumerator disableItem()
    {
        //wait for effects to finish
        yield return new WaitForSeconds(recycleWait);

        //notify statsbar
        if (OnMineRecycled != null)
        {
            OnMineRecycled(row, col);
        }

        //deactivate particles
        particles.emit = false;

        //disable gameItem
        this.Recycle();
    }

    public float Damage
    {
        get { return damage; }
        set { damage = value; }
    }
}
