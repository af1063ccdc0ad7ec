/*
 * Builds the zigzag track once at start: 300 random cube prefabs are placed in a chain. Each
 * prefab's index sets the offset to the next one, 1 to 6 units down in x and 2 to 7 units up in z.
 */
using UnityEngine;

public class World_zigzag : MonoBehaviour
{
    public Transform[] cubes;
    int rando;
    int iks =-3;
    int zed = 4;
    void Start()
    {
        for (int i = 0; i < 300; i++)
        {            
            // Truncating a float from 0 to 7.99 gives 0 to 7, so cubes needs at least 8 elements.
            rando = (int)Random.Range(0, 7.99f);
            Instantiate(cubes[rando], new Vector3(iks, 0, zed), Quaternion.identity);

            switch (rando)
            {
                case 0:iks -= 1;zed += 4; break;
                case 1: iks -= 2; zed += 3; break;
                case 2: iks -= 2; zed += 5; break;
                case 3: iks -= 2; zed += 3; break;
                case 4: iks -= 3; zed += 7; break;
                case 5: iks -= 6; zed += 2; break;
                case 6: iks -= 1; zed += 7; break;
                case 7: iks -= 1; zed += 2; break;
            }
        }
    }

   
    void Update()
    {
        
    }
}
