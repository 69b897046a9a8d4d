using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Set the target direction from a specified tag name towards directions.
[AddComponentMenu("UniBulletHell/Shot Pattern/Spread nWay Shot MG")]
public class MGUbhSpreadNwayShot : UbhBaseShot
{
	/// <summary>
	/// Way num of nWay Shot.
	/// </summary>
	public int _WayNum = 8;

	/// <summary>
	/// Center direction. This parameter spread to both sides.
	/// </summary>
	[Range( 0f, 360f )]
	public float _CenterAngle = 180f;

	/// <summary>
	/// Angle offset between wayes.
	/// </summary>
	[Range( 0f, 360f )]
	public float _BetweenAngle = 10f;

	/// <summary>
	/// Direction for homing operation.
	/// </summary>
	public Transform _TargetTransform;

	/// <summary>
	/// If this parameter is true, set the target transform from the specified tag name.
	/// </summary>
	public bool _SetTargetFromTag = true;

	/// <summary>
	/// The specified tag name for setting target.
	/// </summary>
	public string _TargetTagName = "Player";

	/// <summary>
	/// Homing angle speed.
	/// </summary>
	public float _HomingAngleSpeed;

	/// <summary>
	/// Target speed for every n-Way shot.
	/// </summary>
	public float _DiffSpeed = 0.5f;
    public bool useLocalAngle = false;
    public float angleOffset = 0;
    public float randomAngleOffset = 0f;

    protected override void Awake()
	{
		base.Awake();
	}

	public override void Shot()
	{
		base.Shot();

		StartCoroutine( ShotCoroutine() );
	}

	IEnumerator ShotCoroutine()
	{
		if( _BulletNum <= 0 ||
			_BulletSpeed <= 0 ||
			_WayNum <= 0 )
		{
			Debug.LogWarning( "Cannot shot because BulletNum or BulletSpeed or WayNum is not set." );
			yield break;
		}

		// Ignores a new Shot while a previous one is still firing.
		if( _Shooting )
		{
			yield break;
		}

		_Shooting = true;

		// Current wayes
		int currentWay = 0;
		float speed = _BulletSpeed;

		for( int i = 0; i < _BulletNum; ++i )
		{
			// After each full ring of _WayNum bullets the next ring slows by _DiffSpeed, and
			// |_DiffSpeed| is added back until speed is positive. With speed 2, diff 0.5: rings
			// fire at 2, 1.5, 1, 0.5, then 0.5 again.
			if( _WayNum <= currentWay )
			{
				currentWay = 0;
				speed -= _DiffSpeed;
				while( speed <= 0f )
				{
					speed += Mathf.Abs( _DiffSpeed );
				}
			}

			UbhBullet bullet = GetBullet( transform.position, transform.rotation );
			
			// With no bullet available the rest is skipped, but FinishedShot still runs.
			if( bullet == null )
				break;

			// Even way counts start half a step below the center, e.g. center 180 and step 10 give
			// 175.
			float baseAngle = ( _WayNum % 2 == 0 ) ? _CenterAngle - _BetweenAngle * 0.5f : _CenterAngle;

            // Replaces both _CenterAngle and the even-count half-step with the object's z
            // rotation.
            if (useLocalAngle)
                baseAngle = transform.rotation.eulerAngles.z;

            // Rolled per bullet, so bullets within a ring get different offsets.
            if (randomAngleOffset != 0)
                baseAngle += UnityEngine.Random.Range(-randomAngleOffset, randomAngleOffset);

            baseAngle += angleOffset;
			float wayAngle = UbhUtil.GetShiftedAngle( currentWay, baseAngle, _BetweenAngle );
			
			// The tag lookup runs only while no target is set.
			if( _TargetTransform == null && _SetTargetFromTag )
				_TargetTransform = UbhUtil.GetTransformFromTagName( _TargetTagName );

			// Shot a bullet.
			if( 0f < _HomingAngleSpeed )
            {
                ShotBullet(bullet, speed, wayAngle, true, _TargetTransform, _HomingAngleSpeed * homingMult);
            }
			else
            {
                ShotBullet(bullet, speed, wayAngle);
            }

			// Release the bullet game object automatically if time is up after shot.
			AutoReleaseBulletGameObject( bullet.gameObject );

			++currentWay;
		}

		FinishedShot();
	}
	
}
