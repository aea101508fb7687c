// Stand-in for PoolManager (PathologicalGames): a pool that spawns a copy of a sound prefab, or
// reuses one it despawned, plays it, and despawns it when it is done.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        readonly Dictionary<AudioSource, List<AudioSource>> instances = new Dictionary<AudioSource, List<AudioSource>>();

        public AudioSource Spawn(AudioSource prefab, Vector3 pos, Quaternion rot)
        {
            if (!instances.TryGetValue(prefab, out var list)) instances[prefab] = list = new List<AudioSource>();
            var source = list.FirstOrDefault(s => s != null && !s.gameObject.activeSelf);
            if (source == null)
            {
                source = Instantiate(prefab.gameObject).GetComponent<AudioSource>();
                source.gameObject.name = prefab.gameObject.name;
                source.transform.parent = transform;
                list.Add(source);
            }
            source.transform.position = pos;
            source.transform.rotation = rot;
            source.gameObject.SetActive(true);
            source.Play();
            return source;
        }

        void Update()
        {
            foreach (var source in instances.Values.SelectMany(l => l))
                if (source != null && source.gameObject.activeSelf && !source.isPlaying) source.gameObject.SetActive(false);
        }
    }
}
