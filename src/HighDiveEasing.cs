/*
 * An EaseAnimation that replays when chosen Player events fire. While enabled, it subscribes one
 * handler to each of seven static Player events and removes them all on disable. Each handler
 * calls Execute(true) only when its matching Inspector flag is set. With resetScaleOnEnable, the
 * scale returns to one before the base OnEnable runs.
 */
using UnityEngine;

public class HighDiveEasing : EaseAnimation {

	public bool resetScaleOnEnable;

	public bool onInit;
	public bool onLadderTop;
	public bool onIdle;
	public bool onJump;
	public bool onDie;
	public bool onSplash;
	public bool onGameover;

	private void OnEnable () {
		if (resetScaleOnEnable) {
			// RectTransform derives from Transform, so on UI objects both checks pass and set the
			// same scale. The second check alone covers plain objects.
			if (GetComponent<RectTransform>()) {
				GetComponent<RectTransform>().localScale = Vector3.one;
			}
			if (GetComponent<Transform>()) {
				GetComponent<Transform>().localScale = Vector3.one;
			}
		}

		base.OnEnable();

		// These subscriptions are matched by the removals in OnDisable. Without them, an object
		// enabled again would get each event once more per enable.
		Player.OnInit += OnInit;
		Player.OnLadderTop += OnLadderTop;
		Player.OnIdle += OnIdle;
		Player.OnJump += OnJump;
		Player.OnDie += OnDie;
		Player.OnSplash += OnSplash;
		Player.OnGameOver += OnGameOver;
	}

	private void OnDisable () {
		Player.OnInit -= OnInit;
		Player.OnLadderTop -= OnLadderTop;
		Player.OnIdle -= OnIdle;
		Player.OnJump -= OnJump;
		Player.OnDie -= OnDie;
		Player.OnSplash -= OnSplash;
		Player.OnGameOver -= OnGameOver;
	}

	private void OnInit () {
		if (onInit) {
			Execute(true);
		}
	}

	private void OnLadderTop () {
		if (onLadderTop) {
			Execute(true);
		}
	}

	private void OnIdle () {
		if (onIdle) {
			Execute(true);
		}
	}

	private void OnJump () {
		if (onJump) {
			Execute(true);
		}
	}

	private void OnDie () {
		if (onDie) {
			Execute(true);
		}
	}

	private void OnSplash () {
		if (onSplash) {
			Execute(true);
		}
	}

	private void OnGameOver () {
        if (onGameover)
        {
            print (name);
            Execute(true);
        }
	}
}
