using System;

namespace Obi{

	/**
	 * IObiSolverClient is the interface that all scripts using an Obi Solver must implement. Obi Solvers keep track of clients using objects of thype IObiSolverClient.
	 * These objects store references to the actor and/or the solver in the scene, and need them for most of their work.
	 */ 
	public interface IObiSolverClient{

		bool AddToSolver(object info);
		bool RemoveFromSolver(object info);

		/// <summary>
		/// The default argument NONE has no bits set.
		/// </summary>
		void PushDataToSolver(ParticleData data = ParticleData.NONE);
		void PullDataFromSolver(ParticleData data = ParticleData.NONE);
	}

	/**
	 * Flags for performance sensitive solver data getter/setter methods.
	 * ParticleData.NONE = 0, ACTIVE_STATUS = 1, ACTOR_ID = 2, POSITIONS = 4, VELOCITIES = 8, INV_MASSES = 16, VORTICITIES = 32, SOLID_RADII = 64, PHASES = 128, REST_POSITIONS = 256, COLLISION_MATERIAL = 512, ANGULAR_VELOCITIES = 1024, PRINCIPAL_RADII = 2048, ORIENTATIONS = 4096
	 */ 
	
	[Flags]
	public enum ParticleData{
		NONE = 0,
		ACTIVE_STATUS = 1, ACTOR_ID = 2, POSITIONS = 4, VELOCITIES = 8, INV_MASSES = 16, VORTICITIES = 32, SOLID_RADII = 64, PHASES = 128, 
		REST_POSITIONS = 256, COLLISION_MATERIAL = 512, ANGULAR_VELOCITIES = 1024, PRINCIPAL_RADII = 2048, ORIENTATIONS = 4096, ALL = ~0
	} 

	public static class Constants{

		public const int maxVertsPerMesh = 65000;  // actually, 65535, but it's better to be conservative.
	}
}
