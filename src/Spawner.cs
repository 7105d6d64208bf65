/*
 * Fills the field with five rows of objects from the obstacles array, one per row plus a
 * one-in-three chance of a second, and removes placed objects by tag. Each spawn call resets its
 * field state, then tracks the last columns used and whether the coin (index 0) or life (index 1)
 * was placed, so each call places at most one of each. despawn finds objects by tag, so calling it
 * after spawn would remove the new field too.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

    int _Xpos; //positions
    int _Ypos;

    private float _Xmin = -2.5f;
    private float _Ymin = -3.7f;
    public GameObject[] obstacles;
    private GameObject[] despawners;


    int _prevXpos = -1;
    int _prevXpos2 = -1;
    bool _spawnedCoin;
    bool _spawnedLife;

    int _whatSpawn;

    // Use this for initialization 
    int _row;
	void Start () { 
        _row = 1;
	}

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// _Ypos runs 1 to 5 and columns 0 to 5 are added as whole units to _Xmin and _Ymin, so
    /// positions span x -2.5 to 2.5 and y -2.7 to 1.3.
    /// </summary>
    public void spawn() {
        _Ypos = +0;
        _prevXpos = 0;
        _prevXpos2 = 0;
        _Xpos = 0;
        _row = 1;
        _spawnedCoin = false;
        _spawnedLife = false;

        do
        {
            _Ypos++;
            do
            {
                // Int Range excludes the top; a column is rejected only when it equals both the
                // last first pick and the last second pick.
                _Xpos = UnityEngine.Random.Range(0, 6);
            } while (_Xpos == _prevXpos && _Xpos == _prevXpos2);

            _prevXpos = _Xpos;

            // With both placed the draw starts at 2, with only the coin it starts at 1, and with
            // only the life index 1 is rerolled.
            if (_spawnedCoin && _spawnedLife)
            {
                _whatSpawn = UnityEngine.Random.Range(2, obstacles.Length);
            } else {

                if (_spawnedCoin && !_spawnedLife)
                {
                    _whatSpawn = UnityEngine.Random.Range(1, obstacles.Length);
                }
                else
                {
                    if (!_spawnedCoin && _spawnedLife)
                        do
                        {
                            _whatSpawn = UnityEngine.Random.Range(0, obstacles.Length);
                        } while(_whatSpawn == 1);
                    else
                        _whatSpawn = UnityEngine.Random.Range(0, obstacles.Length);

                }
            }



            if (_whatSpawn == 0) //SPAWNED COIN
                _spawnedCoin = true;
            if (_whatSpawn == 1) //SPAWNED LIFE
                _spawnedLife = true;



            Instantiate(obstacles[_whatSpawn], new Vector2(_Xmin + _Xpos, _Ymin + _Ypos), Quaternion.identity);

            // One value in three passes; the second column is rerolled until it differs from this
            // row's first column.
            if (UnityEngine.Random.Range(0, 3) == 1)
            {
               do //check if we already spawned there
               {
                    _Xpos = UnityEngine.Random.Range(0, 6);
                } while (_Xpos == _prevXpos);


                if (_spawnedCoin && _spawnedLife)
                {
                    // Upper bound is 4 here, so the second object comes only from the first four
                    // entries.
                    _whatSpawn = UnityEngine.Random.Range(2, 4);
                }
                else
                {

                    if (_spawnedCoin && !_spawnedLife)
                    {
                        _whatSpawn = UnityEngine.Random.Range(1, 4);
                    }
                    else
                    {
                        if (!_spawnedCoin && _spawnedLife)
                            do
                            {
                                _whatSpawn = UnityEngine.Random.Range(0, 4);
                            } while( _whatSpawn == 1);
                        else
                            _whatSpawn = UnityEngine.Random.Range(0, 4);
                    }
                }






                Instantiate(obstacles[_whatSpawn], new Vector2(_Xmin + _Xpos, _Ymin + _Ypos), Quaternion.identity);
                _prevXpos2 = _Xpos; //LAST PREVXPOS

                if (_whatSpawn == 0) //SPAWNED COIN
                    _spawnedCoin = true;
                if (_whatSpawn == 1) //SPAWNED LIFE
                    _spawnedLife = true;
            }



            _row++;
        } while (_row < 6);
    }

    public void despawn()
    {
        despawners = GameObject.FindGameObjectsWithTag("coin");
        for (int i = 0; i < despawners.Length; i++)
        {
            Destroy(despawners[i]);
        }

        despawners = GameObject.FindGameObjectsWithTag("life");
        for (int i = 0; i < despawners.Length; i++)
        {
            Destroy(despawners[i]);
        }

        despawners = GameObject.FindGameObjectsWithTag("def");
        for (int i = 0; i < despawners.Length; i++)
        {
            Destroy(despawners[i]);
        }

        despawners = GameObject.FindGameObjectsWithTag("enemy");
        for (int i = 0; i < despawners.Length; i++)
        {
            Destroy(despawners[i]);
        }
    }
}
