/*
 * Throws a test exception on the first Update and then on every 61st Update after that, counting
 * down from 60 between throws.
 */
using System;
using UnityEngine;

public class CrashlyticsTester : MonoBehaviour
{
	private void Start()
	{
		this.updatesBeforeException = 0;
	}

	private void Update()
	{
		this.throwExceptionEvery60Updates();
	}

	private void throwExceptionEvery60Updates()
	{
		if (this.updatesBeforeException > 0)
		{
			this.updatesBeforeException--;
		}
		else
		{
			this.updatesBeforeException = 60;
			throw new Exception("test exception please ignore");
		}
	}

	private int updatesBeforeException;
}
