/*
 * Lays out ten empty Plain blocks 10 units apart and sets their speed every frame from the nearest
 * enemy's distance. It recycles the front block once that block has passed z -10 and no enemies
 * are close. New blocks follow a five-block cycle counted by globalCounter, and the biome
 * alternates between Plain and Ice at each boss.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenControllerProves : MonoBehaviour {
    public GameObject prefabBlock;
    public GameObject blockDestination;
    public TextureTransitions textureTransitions;
    public List<GameObject> listBlocks;
    /// <summary>
    /// Counts generated blocks; its value modulo 5 picks the block kind in generateBlock.
    /// </summary>
    private int globalCounter = 0;
    /// <summary>
    /// Starts as Plain, the first enum value.
    /// </summary>
    private GenController.Biomes biomeActual;



    //Speed
    [Header("Speed")]
    public float constantMultiplier = 30;
    public float minValue =20;
    public float globalSpeed =5;
    /// <summary>
    /// Lets the first recycle skip feeding enemies to the pool.
    /// </summary>
    private bool isFirstTime = true;
    private GenController.Biomes lastBiome = GenController.Biomes.Ice;
	void Start () {
        listBlocks = new List<GameObject>();
        initiate();
	}

    void initiate()
    {
        for(int i = 0; i < 10; ++i)
        {
            GameObject obj = Instantiate(prefabBlock, new Vector3(0, 0, 10.0f * i), Quaternion.Euler(Vector3.zero)) as GameObject;
            obj.transform.parent = this.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = new Vector3(0, 0, 10.0f * i);
            obj.transform.rotation = Quaternion.Euler(Vector3.zero);
            obj.GetComponent<BlockGen>().createEmptyBlock(GenController.Biomes.Plain, blockDestination, globalSpeed);

            listBlocks.Add(obj);
        }
    }

    /// <summary>
    /// Counter values 0, 5, 10 and so on build a boss and swap Plain and Ice. Values 1, 6, 11 and
    /// so on build a transition from lastBiome to the new biome, trying the reverse texture pair
    /// before falling back to a regular block. All other values build regular blocks. Each block is
    /// spawned at z 90 and placed by rearrange.
    /// </summary>
    void generateBlock()
    {
        GameObject obj = Instantiate(prefabBlock, new Vector3(0, 0, 10.0f * 9), Quaternion.Euler(Vector3.zero)) as GameObject;
        obj.transform.parent = this.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(0, 0, 10.0f * 9);
        obj.transform.rotation = Quaternion.Euler(Vector3.zero);
        if (globalCounter % 5 == 0)
        {
            obj.GetComponent<BlockGen>().createBossBlock(biomeActual, blockDestination, globalSpeed);
            if (biomeActual == GenController.Biomes.Plain)
            {
                biomeActual = GenController.Biomes.Ice;
                lastBiome = GenController.Biomes.Plain;
            }
            else
            {
                biomeActual = GenController.Biomes.Plain;
                lastBiome = GenController.Biomes.Ice;
            }
        }
        else if ((globalCounter - 1) % 5 == 0)
        {
            Texture2D tex = textureTransitions.findMeTexture(lastBiome, biomeActual);
            if (tex == null)
            {
                Texture2D reverseTex = textureTransitions.findMeTexture(biomeActual, lastBiome);
                if (reverseTex != null)
                {
                    obj.GetComponent<BlockGen>().createTransitionBlock(biomeActual, reverseTex, blockDestination, globalSpeed);
                }
                else
                {
                    obj.GetComponent<BlockGen>().createBlock(biomeActual, blockDestination, globalSpeed);
                }
            }
            else
            {
                obj.GetComponent<BlockGen>().createTransitionBlock(biomeActual, tex, blockDestination, globalSpeed);
            }
        }
        else
        {
            obj.GetComponent<BlockGen>().createBlock(biomeActual, blockDestination, globalSpeed);
        }
        listBlocks.Add(obj);
        globalCounter++;
    }

    void rearrange()
    {
        for(int i = 0; i < listBlocks.Count;++i)
        {
            listBlocks[i].transform.localPosition = new Vector3(0, 0, 10.0f * i);
        }
    }

    void updateEnemyPool()
    {
        GameController.instance.enemyPool.addToPool(listBlocks[2].GetComponent<BlockGen>().getBlockPool());
    }
	// Update is called once per frame
	void Update () {
        // Recomputed every frame; with the defaults, an enemy at 10 gives 10 * 3 - 20 = 10.
        float newSpeed = GameController.instance.enemyPool.getClosestEnemyPos() * (constantMultiplier / 10f) - minValue;
        {
            globalSpeed = newSpeed;
            foreach (GameObject obj in listBlocks)
            {
                obj.GetComponent<BlockGen>().changeSpeed(newSpeed);
            }

        }



        // Recycles the front block once it is 10 units behind the origin and no enemies are close;
        // the first recycle does not call updateEnemyPool.
        if (listBlocks[0].transform.localPosition.z <= -10.0f && GameController.instance.enemyPool.getCloseEnemies() <= 0)
        {
            Destroy(listBlocks[0]);
            listBlocks.RemoveAt(0);
            generateBlock();
            rearrange();
            if(!isFirstTime)
            {
                updateEnemyPool();
            }
            else
            {
                isFirstTime = false;
            }
        }
    }

    
}
