/*
 * Gives a drifting Perlin signal: each Update moves a random seed diagonally and maps the sample
 * to roughly -1 to 1.
 */
using UnityEngine;
 
 
class  Noise{
    Vector2 seed;
    float speed;
 
    public Noise(float speed)
    {
  seed = new Vector2(Random.value,Random.value);
  this.speed = speed;
    }
 
    public float Update(){
        seed += Vector2.one * speed * Time.deltaTime;        
  return Mathf.PerlinNoise(seed.x,seed.y) * 2- 1;
    }
}
