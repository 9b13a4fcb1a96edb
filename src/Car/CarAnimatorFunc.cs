/*
 * Singleton whose PaochuEnd closes all UI and then has the car's appearance enter the stage;
 * MainEnterAnimatorEnd does nothing.
 */
using UnityEngine;
using Control;
using Song.Unity;
using Song.Unity.UI;

namespace Car
{
public class CarAnimatorFunc : SingletonScript<CarAnimatorFunc>
{
	public void PaochuEnd ()
	{
		UIManager.Instance.CloseAll ();
		GameManager.Instance.Car.apperance.CarEnterStage ();
	}

	public void MainEnterAnimatorEnd ()
	{
	}
}
}
