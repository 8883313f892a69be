/*
 * Moves the player from the arrow keys and manages up to nine followers in fixed formations.
 * Initialize builds nine tables of dock offsets, where table n holds n + 1 points for a formation
 * of n + 1 ships. PushFollower and PopFollower rebuild m_Followers after each change and give
 * every follower the offset at its index in the table for the new count, so the whole formation
 * reshapes whenever a ship joins or leaves. Initialize must run before any push or pop, since the
 * tables are created there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FormationGamePrototype.Helper;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace FormationGamePrototype.World
{
  public class PlayerShip : SteeringObject
  {
    /// <summary>
    /// Sets both the number of formation tables and the follower limit reported by
    /// MaximumFollowerCount.
    /// </summary>
    private const int DOCKING_FORMATION_COUNT = 9;

    /// <summary>
    /// Each ArrayList stores boxed Vector2 offsets, which the cast in AddFollower unboxes.
    /// </summary>
    protected ArrayList[] m_DockingPoints;
    /// <summary>
    /// Kept in join order; a follower's index in this list selects its dock point within the
    /// formation.
    /// </summary>
    private List<FollowerShip> m_Followers;

    public PlayerShip( Game game ) : base( game ) 
    {
      m_Followers = new List<FollowerShip>( DOCKING_FORMATION_COUNT );
    }

    public int MaximumFollowerCount
    {
      get { return DOCKING_FORMATION_COUNT; }
    }

    public override void Initialize()
    {
      // Create an array of DOCKING_FORMATION_COUNT lists.
      m_DockingPoints = new ArrayList[DOCKING_FORMATION_COUNT];
      for (int iNumFollowerShips = 0; iNumFollowerShips < DOCKING_FORMATION_COUNT; iNumFollowerShips++)
      {
        // Capacity n + 1 matches the number of points each table receives below.
        m_DockingPoints[iNumFollowerShips] = new ArrayList(iNumFollowerShips + 1);
      }

      // Now load up these karbunkles.
      // Formation One.
      m_DockingPoints[0].Add(new Vector2(3500.0f, 0.0f));

      // Formation Two.
      m_DockingPoints[1].Add(new Vector2(-1500.0f,  2000.0f));
      m_DockingPoints[1].Add(new Vector2(-1500.0f, -2000.0f));

      // Formation Three.
      m_DockingPoints[2].Add(new Vector2(3500.0f, 0.0f));
      m_DockingPoints[2].Add(new Vector2(-1500.0f,  2000.0f));
      m_DockingPoints[2].Add(new Vector2(-1500.0f, -2000.0f));

      // Formation Four.
      m_DockingPoints[3].Add(new Vector2(2000.0f, -2000.0f));
      m_DockingPoints[3].Add(new Vector2(2000.0f,  2000.0f));
      m_DockingPoints[3].Add(new Vector2(-2000.0f,  2000.0f));
      m_DockingPoints[3].Add(new Vector2(-2000.0f, -2000.0f));

      // Formation Five.
      m_DockingPoints[4].Add(new Vector2(2000.0f,  -2000.0f));
      m_DockingPoints[4].Add(new Vector2(2500.0f,       0.0f));
      m_DockingPoints[4].Add(new Vector2(2000.0f,   2000.0f));
      m_DockingPoints[4].Add(new Vector2(-2000.0f,   2000.0f));
      m_DockingPoints[4].Add(new Vector2(-2000.0f,  -2000.0f));

      // Formation Six.
      m_DockingPoints[5].Add(new Vector2(2000.0f,  -3000.0f));
      m_DockingPoints[5].Add(new Vector2(2500.0f,  -1000.0f));
      m_DockingPoints[5].Add(new Vector2(2500.0f,   1000.0f));
      m_DockingPoints[5].Add(new Vector2(2000.0f,   3000.0f));
      m_DockingPoints[5].Add(new Vector2(-2000.0f,   2000.0f));
      m_DockingPoints[5].Add(new Vector2(-2000.0f,  -2000.0f));

      // Formation Seven.
      m_DockingPoints[6].Add(new Vector2(2000.0f,  -2500.0f));
      m_DockingPoints[6].Add(new Vector2(2500.0f,       0.0f));
      m_DockingPoints[6].Add(new Vector2(2000.0f,   2500.0f));
      m_DockingPoints[6].Add(new Vector2(-2000.0f,   1500.0f));
      m_DockingPoints[6].Add(new Vector2(-2000.0f,  -1500.0f));
      m_DockingPoints[6].Add(new Vector2(-3000.0f,   3500.0f));
      m_DockingPoints[6].Add(new Vector2(-3000.0f,  -3500.0f));

      // Formation Eight.
      m_DockingPoints[7].Add(new Vector2(-4500.0f,  6500.0f));
      m_DockingPoints[7].Add(new Vector2(-3000.0f,  5000.0f));
      m_DockingPoints[7].Add(new Vector2(-1500.0f,  3500.0f));
      m_DockingPoints[7].Add(new Vector2(     0.0f,  2000.0f));
      m_DockingPoints[7].Add(new Vector2(     0.0f, -2000.0f));
      m_DockingPoints[7].Add(new Vector2(-1500.0f, -3500.0f));
      m_DockingPoints[7].Add(new Vector2(-3000.0f, -5000.0f));
      m_DockingPoints[7].Add(new Vector2(-4500.0f, -6500.0f));

      // Formation Nine.
      m_DockingPoints[8].Add(new Vector2(2500.0f,   2500.0f));
      m_DockingPoints[8].Add(new Vector2(4500.0f,       0.0f));
      m_DockingPoints[8].Add(new Vector2(2500.0f,  -2500.0f));
      m_DockingPoints[8].Add(new Vector2(-3500.0f,   5500.0f));
      m_DockingPoints[8].Add(new Vector2(-1500.0f,   4000.0f));
      m_DockingPoints[8].Add(new Vector2(-3500.0f,   2500.0f));
      m_DockingPoints[8].Add(new Vector2(-3500.0f,  -2500.0f));
      m_DockingPoints[8].Add(new Vector2(-1500.0f,  -4000.0f));
      m_DockingPoints[8].Add(new Vector2(-3500.0f,  -5500.0f));

      base.Initialize();
    }

    // Add the given follower to the back of the docking formation.
    protected bool AddFollower(int followerIndex, int totalFollowers, FollowerShip follower)
    {
      // Indices 0 to 8 fit the largest table, so a tenth follower, at index 9, is rejected.
      if (followerIndex > 8)
      {
        return false;
      }

      // The table for n ships is index n - 1, capped at the last table; with 10 ships in total,
      // the first nine use table 8.
      int formationIndex = totalFollowers - 1;
      if( formationIndex > 8 )
      {
        formationIndex = 8;
      }

      // Unboxes the offset; the follower keeps it until the next reassignment.
      follower.DockPoint = (Vector2) (m_DockingPoints[formationIndex][followerIndex]);
      m_Followers.Add(follower);
      return true;
    }

    /// <summary>
    /// Copies the current followers, clears the list, appends the newcomer and re-adds all of them
    /// with the new total. With nine already present, the total is 10: the first nine are
    /// reassigned to formation nine, index 9 fails, the loop stops and false is returned, leaving
    /// the nine in place and the newcomer out.
    /// </summary>
    public bool PushFollower( FollowerShip newFollower )
    {
      List<FollowerShip> holdList = new List<FollowerShip>( DOCKING_FORMATION_COUNT );
      foreach( FollowerShip follower in m_Followers )
      {
        holdList.Add( follower );
      }

      m_Followers.Clear();

      // Add the new follower at the end of the list.
      holdList.Add( newFollower );

      bool rc = true;
      int i = 0;
      foreach( FollowerShip follower in holdList )
      {
        rc= AddFollower(i, holdList.Count, follower);
        i++;
        if( !rc )
        {
          break;
        }
      }

      return rc;
    }

    /// <summary>
    /// Removes the most recently added follower and reassigns the rest to the formation for their
    /// new count; going from three to two, for example, moves both to (-1500, ±2000). Returns null
    /// with no change when there are no followers.
    /// </summary>
    public FollowerShip PopFollower( )
    {
      if( m_Followers.Count > 0 )
      {
        FollowerShip f = m_Followers[m_Followers.Count-1];
        m_Followers.Remove( f );

        List<FollowerShip> holdList = new List<FollowerShip>(DOCKING_FORMATION_COUNT);
        foreach (FollowerShip follower in m_Followers)
        {
            holdList.Add(follower);
        }

        m_Followers.Clear();

        // Add all guys back in.
        int i = 0;
        foreach (FollowerShip follower in holdList)
        {
            // At most eight followers remain here, so every index fits and each call succeeds.
            AddFollower(i, holdList.Count, follower);
            i++;
        }

        return f;
      }
      return null;
    }

    public override void Update( GameTime gameTime )
    {
      // Update our values from the controller.
      float playerMoveVal = m_MaxForce * 1.0f; // One second of max.
      KeyboardState keyState = Keyboard.GetState();
      Vector2 steeringVector = Vector2.Zero;
      // Up takes priority over Down, and Right over Left, so opposite keys never cancel each
      // other.
      if( keyState.IsKeyDown( Keys.Up ) )
      {
        steeringVector.Y = playerMoveVal;
      }
      else if (keyState.IsKeyDown(Keys.Down))
      {
        steeringVector.Y = -playerMoveVal;
      }

      if (keyState.IsKeyDown(Keys.Right))
      {
        steeringVector.X = playerMoveVal;
      }
      else if (keyState.IsKeyDown(Keys.Left))
      {
        steeringVector.X = -playerMoveVal;
      }

      // Diagonal input (200, 200) has length about 282.8 and is cut to about (141.4, 141.4), so
      // diagonal moves are no faster. With no keys down the force is zero, and only drag slows the
      // ship.
      steeringVector = Truncate(steeringVector, playerMoveVal);
      ApplySteeringForce(steeringVector);

      DebugText.Output("Player [{0}]", m_Position);

      base.Update( gameTime );
    }
  }
}
