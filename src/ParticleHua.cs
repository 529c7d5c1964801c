/*
 * Declares an empty subclass of ASingletonObject that adds no members or behaviour of its own.
 */
using UnityEngine;

public class ParticleHua : ASingletonObject<ParticleHua>
{
}
