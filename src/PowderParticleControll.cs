/*
 * Wraps settings and playback calls on the ParticleSystem of whatever GameObject is passed in.
 * Each method looks the component up again and keeps it in one field, so the field only holds the
 * last system touched.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowderParticleControll : MonoBehaviour
{
    ParticleSystem m_PowderParticleSystem;

    public void Init(GameObject m_Object, float m_Gravity, float m_Speed)
    {
        m_PowderParticleSystem = m_Object.GetComponent<ParticleSystem>();
        // MainModule is a struct, but its setters write straight through to the particle system,
        // so changing this local copy is enough.
        var main = m_PowderParticleSystem.main;

        main.gravityModifier = m_Gravity;
        main.simulationSpeed = m_Speed;
    }

    public void SetLifeTime(GameObject m_Object, float m_Lifetime)
    {
        m_PowderParticleSystem = m_Object.GetComponent<ParticleSystem>();

        var main = m_PowderParticleSystem.main;
        // The float converts to a constant lifetime curve, and only particles emitted afterwards
        // get the new lifetime.
        main.startLifetime = m_Lifetime;
    }

    public void SetSpeed(GameObject m_Object, float m_Speed)
    {
        m_PowderParticleSystem = m_Object.GetComponent<ParticleSystem>();
        var main = m_PowderParticleSystem.main;
        main.simulationSpeed = m_Speed;
    }

    public void SetGravity(GameObject m_Object, float m_Value)
    {
        m_PowderParticleSystem = m_Object.GetComponent<ParticleSystem>();
        var main = m_PowderParticleSystem.main;
        main.gravityModifier = m_Value;
    }

    public void SetMaxParticle(GameObject m_Object, int m_Count)
    {
        m_PowderParticleSystem = m_Object.GetComponent<ParticleSystem>();
        var main = m_PowderParticleSystem.main;
        main.maxParticles = m_Count;
    }

    public void Stop(GameObject m_Object)
    {
        m_PowderParticleSystem = m_Object.GetComponent<ParticleSystem>();
        m_PowderParticleSystem.Stop();  //파티클 중단
        // Clear after Stop removes particles already alive, so the effect vanishes at once instead
        // of fading out.
        m_PowderParticleSystem.Clear(); //파티클 제거
    }

    public void Play(GameObject m_Object)
    {
        m_PowderParticleSystem = m_Object.GetComponent<ParticleSystem>();
        m_PowderParticleSystem.Play();
    }
}
