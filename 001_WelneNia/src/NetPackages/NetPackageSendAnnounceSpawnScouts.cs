/*
 * Carries the scout spawn target between peers as three floats. The receiving side plays its own
 * configured scout alert there, skipping it when its scout volume is 0. Setup must be called
 * before sending so the position is filled.
 */
using UnityEngine;
using UnityEngine.Scripting;
using WelneNia;

namespace WelneNia.NetPackages
{
    [Preserve]
    public class NetPackageSendAnnounceSpawnScouts : NetPackage
    {
        private Vector3 position;

        public NetPackageSendAnnounceSpawnScouts Setup(Vector3 _position)
        {
            this.position = _position;
            return this;
        }

        public override void read(PooledBinaryReader _br)
        {
            // The float order matches write, so x, y, z round-trip unchanged.
            this.position = new Vector3(_br.ReadSingle(), _br.ReadSingle(), _br.ReadSingle());
        }

        public override void write(PooledBinaryWriter _bw)
        {
            base.write(_bw);
            _bw.Write(this.position.x);
            _bw.Write(this.position.y);
            _bw.Write(this.position.z);
        }

        public override void ProcessPackage(World _world, GameManager _callbacks)
        {
            if (Init.ShouldSkip(Init.GetSpawnScoutsVolume()))
                return;

            // The sound name and volume come from the receiver's config, not the sender's.
            Init.PlaySoundAtPosition(Init.GetAudioClip(Init.GetSpawnScoutsSound(), "siren-12418-rework", "SpawnScouts"), position, Init.GetSpawnScoutsVolume());
        }

        public override int GetLength()
        {
            // Three single-precision floats: 3 × 4 bytes = 12.
            return 12;
        }
    }
}
