/*
 * Declares popup gravity values and whether data is read from the cache or network, or from the
 * network only.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public enum Gravity {
        TOP = 48,
        BOTTOM = 80,
        LEFT = 3,
        RIGHT = 5,
        CENTER_HORIZONTAL = 1,
    }

    public enum DataSource {
        ReadCacheOrNetwork,
        ReadNetworkOnly,
    }

}
