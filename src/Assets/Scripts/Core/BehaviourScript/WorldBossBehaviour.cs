/*
 * Defines the world boss message types, whose responses build on each other. The damage response
 * inherits records and rank from the top-list response and adds the boss config. The join response
 * inherits the boss config from the config response.
 */
using System.Collections.Generic;
using BraroTo.Data;
using BraroTo.Message.Impl.WorldBoss;

namespace BraroTo.Message.Impl.WorldBoss {
    /// <summary>
    /// Sends one player's boss entry along with size, the same size field the top-list request
    /// carries.
    /// </summary>
    public class DamageWorldBossRequest : BaseRequest {
        public DamageWorldBossRequest() : base(AbiRequestType.DAMAGE_WORLD_BOSS) {
        }

        public WorldBossUser user { get; set; }
        public int size { get; set; }
    }

    public class DamageWorldBossResponse : ReadTopWorldBossResponse {
        public DamageWorldBossResponse() {
        }

        public WorldBossConfig boss { get; set; }
    }

    /// <summary>
    /// Names the boss by id and sends the left flag alongside it.
    /// </summary>
    public class JoinWorldBossRequest : BaseRequest {
        public JoinWorldBossRequest() : base(AbiRequestType.JOIN_WORLD_BOSS) {
        }

        public int bossId { get; set; }
        public bool left { get; set; }
    }

    public class JoinWorldBossResponse : ReadWorldBossConfigResponse {
        public JoinWorldBossResponse() {
        }
    }

    /// <summary>
    /// Reads by player id and boss id, with size.
    /// </summary>
    public class ReadTopWorldBossRequest : BaseRequest {
        public ReadTopWorldBossRequest() : base(AbiRequestType.READ_TOP_WORLD_BOSS) {
        }

        public string id { get; set; }
        public int bossId { get; set; }
        public int size { get; set; }
    }

    public class ReadTopWorldBossResponse : BaseResponse {
        public ReadTopWorldBossResponse() {
        }

        public List<WorldBossUser> records { get; set; }
        public string rank { get; set; }
    }

    public class ReadWorldBossConfigRequest : BaseRequest {
        public ReadWorldBossConfigRequest() : base(AbiRequestType.READ_WORLD_BOSS_CONFIG) {
        }

        public long timestamp { get; set; }
    }

    public class ReadWorldBossConfigResponse : BaseResponse {
        public ReadWorldBossConfigResponse() {
        }

        public WorldBossConfig boss { get; set; }
    }
}
