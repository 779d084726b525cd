/*
 * Builds and recycles an endless track of terrain blocks. It keeps listBlocks spaced
 * generalBlockDistance apart and sets their scroll speed from the nearest enemy's distance. When
 * the front block has scrolled past and no enemies are close, it destroys that block, appends a
 * new one at the back and feeds enemies into the shared enemy pool. The kind of each new block
 * follows a wave counter: transition, sign, regular blocks, then a boss that moves on to the next
 * biome. startBackwardsMode swaps in a temporary flashback track, and Update drives it until the
 * normal blocks return.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenController : MonoBehaviour
{
    public GameObject prefabBlock;
    public GameObject blockDestination;
    public GameObject flashbackDestination;
    public GameObject particlesNuvols;
    /// <summary>
    /// When false, generateBlock never makes a boss block and Update stops raising the wave count,
    /// so the current biome goes on without end.
    /// </summary>
    public bool mayBeBoss;
    private bool isCaveEntrance = false;
    private bool lastBiomeCave = false;

    public enum Biomes { Plain, Ice, Cave, Lava,Laser,Summer };

    public TextureTransitions textureTransitions;

    /// <summary>
    /// Index into Biomes, advanced by one after each boss block and wrapped from Summer back to
    /// Plain.
    /// </summary>
    public int biomeActual;
    public List<GameObject> listBlocks;
    /// <summary>
    /// Holds the biome of the last boss block; the wave-1 transition looks up a texture from it to
    /// biomeActual.
    /// </summary>
    private Biomes lastBiome = Biomes.Cave;
    /// <summary>
    /// While true, the wave-1 and wave-2 branches of generateBlock are skipped; the first regular
    /// block clears it.
    /// </summary>
    public bool isFirstLevel = true;
    public int baseNumOfWaves = 15;
    /// <summary>
    /// Value at which waveGen turns the next block into a boss, if bosses are allowed and no
    /// flashback is running.
    /// </summary>
    public int numOfWaves = 15;
    

    //Temporal
    private int levelGen = 0;
    /// <summary>
    /// Counts recycled non-special blocks until it passes 5; see the recycle step in Update.
    /// </summary>
    private int emptyBlock = 0;
    private float timeSinceLastChange = 0;

    public float coinMultiplier = 0;

    //Posició block
    private float generalBlockDistance = 10f;
    /// <summary>
    /// Position of the next block in the current biome's cycle: 1 gives a transition block, 2 a
    /// sign block, numOfWaves or more a boss.
    /// </summary>
    private int waveGen = 1;
    //Speed
    [Header("Speed")]
    public float constantMultiplier = 30;
    /// <summary>
    /// Subtracted last in the speed formula in Update, together with constantMultiplier and
    /// minDistanceToStop.
    /// </summary>
    public float minValue = 20;
    public float minDistanceToStop = 5f;
    public float globalSpeed = 5;

    //Backwardsmode
    private bool goingBackwards = false;
    private int backwardBlocks = 0;
    /// <summary>
    /// Temporary blocks shown during a flashback; built by startBackwardsMode and destroyed by
    /// Update after three seconds.
    /// </summary>
    private List<GameObject> flashbackBlocks;
    private float timeStartFlashback = 0;

    /// <summary>
    /// Seconds between speed recalculations in normal mode.
    /// </summary>
    public float timeForUpdate = 0.2f;


    private void Awake()
    {
        listBlocks = new List<GameObject>();
        mayBeBoss = true;
        isCaveEntrance = false;
        initiate();
    }

    public void resetWorld()
    {
        // Empties the shared enemy pool before the blocks whose enemies it was fed are destroyed.
        GameController.instance.enemyPool.enemyPool.Clear();

        foreach (GameObject obj in listBlocks)
        {

            Destroy(obj);
        }

        listBlocks.Clear();

        // Only the wave and level counters are reset; biomeActual, lastBiome, isFirstLevel and
        // emptyBlock keep their values.
        waveGen = 1;
        levelGen = 0;

        initiate();
    }

    void initiate()
    {
        // Five empty Plain blocks at local z 0, 10, 20, 30 and 40 with the default spacing of 10.
        for(int i = 0; i < 5; ++i)
        {
            GameObject obj = Instantiate(prefabBlock, new Vector3(0, 0, generalBlockDistance * i), Quaternion.Euler(Vector3.zero)) as GameObject;
            obj.transform.parent = this.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0, generalBlockDistance * i);
            obj.transform.rotation = Quaternion.Euler(Vector3.zero);
            obj.GetComponent<BlockGen>().createEmptyBlock(Biomes.Plain, blockDestination, globalSpeed);

            listBlocks.Add(obj);
        }

       
    }

    public void changeBossesMode()
    {
        mayBeBoss = !mayBeBoss;
    }

    /// <summary>
    /// Appends numBlocks new blocks, then re-spaces the whole list so they line up behind the
    /// existing ones.
    /// </summary>
    public void generateMoarBlocks(int numBlocks)
    {
        for(int i = 0; i < numBlocks; ++i)
        {
            generateBlock();
        }
        rearrange();
    }

    /// <summary>
    /// Creates one block and picks its kind from waveGen, isFirstLevel, mayBeBoss and
    /// goingBackwards. It then adds coinMultiplier to the block's enemies and stores the block in
    /// listBlocks. The temporary z of 90 is overwritten when the caller runs rearrange.
    /// </summary>
    void generateBlock(bool isFirstBlock = false)
    {
        GameObject obj = Instantiate(prefabBlock, new Vector3(0, 0, generalBlockDistance * 9), Quaternion.Euler(Vector3.zero)) as GameObject;
        obj.transform.parent = this.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, generalBlockDistance * 9);
        obj.transform.rotation = Quaternion.Euler(Vector3.zero);


        // Boss branch. After the boss, biomeActual steps on: Lava (3) becomes Laser (4), and
        // Summer (5) wraps to Plain (0). waveGen restarts at 1.
        if (waveGen >= numOfWaves && mayBeBoss && !goingBackwards)
        {
            if (biomeActual != (int)Biomes.Cave)
            {
                obj.GetComponent<BlockGen>().createBossBlock((Biomes)biomeActual, blockDestination, globalSpeed);
            }
            else
            {
                obj.GetComponent<BlockGen>().createCaveBossBlock((Biomes)biomeActual, blockDestination, globalSpeed);
            }


            // Remembered so the next wave-1 block can find the transition texture from this biome
            // into the next.
            lastBiome = (Biomes)biomeActual;


            biomeActual = biomeActual + 1;
            if (biomeActual > (int)Biomes.Summer)
            {
                biomeActual = 0;
            }
            levelGen = levelGen + 1;
            waveGen = 1;
        }
        else if (waveGen == 1 && !isFirstLevel)
        {
            // Wave 1 after a boss shows the boss panel for 1.5 seconds, with bossOff hiding it. It
            // builds a transition block from the texture for lastBiome to biomeActual. Failing
            // that, it uses the reverse pair with the inverse block, and failing both, a regular
            // block.
            isCaveEntrance = true;

            God.instance.ui.uiGlobal.uiGame.panelBoss.SetActive(true);
            SoundManager.playSound("bossapproach");
            Invoke("bossOff", 1.5f);

            Texture2D tex = textureTransitions.findMeTexture(lastBiome, (Biomes)biomeActual);
            if (tex == null)
            {
                Texture2D inverseTex = textureTransitions.findMeTexture((Biomes)biomeActual, lastBiome);
                if (inverseTex != null)
                {
                    obj.GetComponent<BlockGen>().createTransitionInverseBlock((Biomes)biomeActual, inverseTex, blockDestination, globalSpeed);
                }
                else
                {
                    obj.GetComponent<BlockGen>().createBlock((Biomes)biomeActual, blockDestination, globalSpeed);
                }
            }
            else
            {
                obj.GetComponent<BlockGen>().createTransitionBlock((Biomes)biomeActual, tex, blockDestination, globalSpeed);
            }

            // waveGen advances only for blocks that are not special, so after a special block the
            // next call builds the same wave position again.
            if (!obj.GetComponent<BlockGen>().isSpecial)
                waveGen = waveGen + 1;
        }
        else if (waveGen == 2 && !isFirstLevel)
        {
            // Wave 2 builds its block with createCartellBlock.
            obj.GetComponent<BlockGen>().createCartellBlock((Biomes)biomeActual, blockDestination, globalSpeed);

            if (!obj.GetComponent<BlockGen>().isSpecial)
                waveGen = waveGen + 1;
        }
        else
        {
            // Regular blocks; Cave uses its own builder. On the very first level this branch also
            // covers waves 1 and 2.
            if(biomeActual == (int)Biomes.Cave)
            {
                obj.GetComponent<BlockGen>().createCaveBlock((Biomes)biomeActual, blockDestination, globalSpeed);

            }
            else
            {
                obj.GetComponent<BlockGen>().createBlock((Biomes)biomeActual, blockDestination, globalSpeed);

            }
            isFirstLevel = false;
            if (!obj.GetComponent<BlockGen>().isSpecial)
                waveGen = waveGen + 1;
        }

        // Adds this controller's coinMultiplier to every enemy in the new block's pool; each
        // pooled object needs an Enemy component.
        List<GameObject> pool = obj.GetComponent<BlockGen>().getBlockPool();
        for(int i = 0;i < pool.Count; ++i)
        {
            pool[i].GetComponent<Enemy>().coinMultiplier += coinMultiplier;
        }
        // isFirstBlock puts the block at the front of the track instead of the back.
        if(isFirstBlock)
        {
            
            listBlocks.Insert(0,obj);
        }
        else
        {
            listBlocks.Add(obj);
        }
    }
    
    void bossOff()
    {
        God.instance.ui.uiGlobal.uiGame.panelBoss.SetActive(false);
    }

    /// <summary>
    /// Lays the blocks out at generalBlockDistance steps from local z 0, or from -10 while going
    /// backwards. For example, three blocks normally sit at 0, 10 and 20.
    /// </summary>
    void rearrange()
    {
        int offset = 0;
        if(goingBackwards)
        {
            offset = 1;
        }

        for (int i = 0; i < listBlocks.Count; ++i)
        {
            listBlocks[i].transform.localPosition = new Vector3(0, 0, generalBlockDistance * (i - offset));
        }
    }

    /// <summary>
    /// Hands the enemies of the third block to the shared pool; listBlocks needs at least three
    /// blocks.
    /// </summary>
    void updateEnemyPool()
    {
        GameController.instance.enemyPool.addToPool(listBlocks[2].GetComponent<BlockGen>().getBlockPool());
    }

    /// <summary>
    /// Same as updateEnemyPool, but for the front block.
    /// </summary>
    void addFirstToPool()
    {
        GameController.instance.enemyPool.addToPool(listBlocks[0].GetComponent<BlockGen>().getBlockPool());
    }

    /// <summary>
    /// Hides the normal track and builds ten empty blocks at speed 0, heading for
    /// flashbackDestination, at local z 30 down to -60. It then starts the flashback effect; Update
    /// undoes all of this three seconds later.
    /// </summary>
    public void startBackwardsMode()
    {
        backwardBlocks = 0;
        foreach (GameObject obj in listBlocks)
        {
            obj.SetActive(false);
        }
        flashbackBlocks = new List<GameObject>();
        flashbackBlocks.Clear();
        for (int i = 3; i > -7; i--)
        {
            
            GameObject obj = Instantiate(prefabBlock, new Vector3(0, 0, generalBlockDistance * i), Quaternion.Euler(Vector3.zero)) as GameObject;
            obj.transform.parent = this.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0, generalBlockDistance * i);
            obj.transform.rotation = Quaternion.Euler(Vector3.zero);
            obj.GetComponent<BlockGen>().createEmptyBlock((Biomes)biomeActual, flashbackDestination, 0);

            flashbackBlocks.Add(obj);
        }

        timeStartFlashback = Time.time;


        GameController.instance.effectsController.startFlashBack();
        goingBackwards = true;
    }

    void Update()
    {
        // During a flashback, for two seconds the speed drops by 2 every frame down to -100, then
        // rises by 2 every frame back to 0. Starting from 5, ten frames give -15. The step is
        // applied per frame, so the ramp's length in seconds depends on frame rate.
        if (goingBackwards)
        {
            float newSpeed = globalSpeed;
            if(Time.time - timeStartFlashback < 2)
            {
                newSpeed -= 2f;
                if(newSpeed < -100)
                {
                    newSpeed = -100;
                }
                globalSpeed = newSpeed;
            }else
            {
                newSpeed += 2f;
                if (newSpeed >= 0)
                {
                    newSpeed = 0;
                }
                globalSpeed = newSpeed;
            }


            for (int i = 0; i < flashbackBlocks.Count; ++i)
            {
                flashbackBlocks[i].GetComponent<BlockGen>().changeSpeed(newSpeed);
            }

            // After three seconds the flashback blocks are destroyed and the hidden normal track
            // returns. globalSpeed stays where the ramp stopped until the next recalculation.
            if(Time.time - timeStartFlashback > 3)
            {
                foreach (GameObject obj in flashbackBlocks)
                {
                    obj.SetActive(false);
                    Destroy(obj);
                }
                foreach (GameObject obj in listBlocks)
                {
                    obj.SetActive(true);
                }
                

                GameController.instance.effectsController.endFlashBack();
                goingBackwards = false;
                
            }
            
        }
        else
        {
            if (Time.time - timeSinceLastChange > timeForUpdate)
            {
                // Speed follows the nearest enemy. With the defaults (30, 10, 5, 20), an enemy at
                // 25 gives (25 - 5) * 3 - 20 = 40, and one at 5 gives -20.
                float newSpeed = (GameController.instance.enemyPool.getClosestEnemyPos() - minDistanceToStop) * (constantMultiplier / generalBlockDistance) - minValue;
                // The speed push is skipped only when the speed is already 0 and stays 0.
                if (globalSpeed != 0 || newSpeed != 0)
                {
                    globalSpeed = newSpeed;
                    foreach (GameObject obj in listBlocks)
                    {
                        obj.GetComponent<BlockGen>().changeSpeed(newSpeed);
                    }

                }
                timeSinceLastChange = Time.time;


            }


            // Recycles once the front block is a full spacing behind the origin and no enemies are
            // close.
            if (listBlocks[0].transform.localPosition.z <= -generalBlockDistance && GameController.instance.enemyPool.getCloseEnemies() <= 0)
            {
                // Non-special blocks count toward emptyBlock. It rises from 0, and at 5 the game's
                // Wave is set to 0 while emptyBlock still rises to 6. From then on, while bosses
                // are allowed, each such block raises the wave and refreshes the header.
                if (!listBlocks[0].GetComponent<BlockGen>().isSpecial)
                {
                    if (emptyBlock == 5)
                        GameController.instance.Wave = 0;
                    if (emptyBlock > 5 && mayBeBoss == true)
                    {
                        GameController.instance.waveIncrease();
                        God.instance.ui.uiGlobal.uiGame.uiHeader.updateData();
                    }
                    else
                    {
                        emptyBlock++;
                    }
                }
                // The new block goes to the back, and rearrange shifts every block one spacing
                // forward; only then do the enemies of the block now at index 2 join the pool.
                Destroy(listBlocks[0]);
                listBlocks.RemoveAt(0);
                generateBlock();
                rearrange();

                updateEnemyPool();
            }
        }
    }
}
