/*
 * Lightning bolt animation modes: none, random, loop, or ping-pong.
 */
using UnityEngine;

namespace DigitalRuby.LightningBolt
{
    public enum LightningBoltAnimationMode
    {
        None,
        Random,
        Loop,
        PingPong
    }
}
