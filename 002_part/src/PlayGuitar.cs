/*
 * Start hides the guitar and the curtain. ZavesaDrop shows the curtain and runs a timed show: the
 * seven icons are hidden, and after 2 s the "Zavesa" animation plays and the guitar appears. After
 * 1.5 s more, "zavesanagore" plays with the song for 8 s, then "Zavesa" again; 3 s later the
 * guitar hides and "zavesanagore" plays. After 1.7 s the icons come back and the curtain hides.
 * The static isOpen is true for the whole run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayGuitar : MonoBehaviour 
{
	public GameObject GitaraObjekat;
	public GameObject Zavesa;
	/// <summary>
	/// Being static, this flag is shared by every instance and can be read without a reference.
	/// </summary>
	public static bool isOpen;
	
	public Animator _anim;
	public AudioSource Gitara;
	public AudioClip Song;
	
	public GameObject Ikonica1;
	public GameObject Ikonica2;
	public GameObject Ikonica3;
	public GameObject Ikonica4;
	public GameObject Ikonica5;
	public GameObject Ikonica6;
	public GameObject Ikonica7;
	
	void Start () 
	{
	    GitaraObjekat.SetActive(false);
		isOpen = false;
		Zavesa.SetActive(false);
	}

	public  void ZavesaDrop()
	{
	Zavesa.SetActive(true);
	StartCoroutine(ZavesaNadole(0.0f));
	}
	
	IEnumerator ZavesaNadole(float Vreme)
	{
	isOpen = true;
	Ikonica1.SetActive(false);
	Ikonica2.SetActive(false);
	Ikonica3.SetActive(false);
	Ikonica4.SetActive(false);
	Ikonica5.SetActive(false);
	Ikonica6.SetActive(false);
	Ikonica7.SetActive(false);
	
	// The waits add up to 2 + 1.5 + 8 + 3 + 1.7 = 16.2 seconds.
	yield return new WaitForSeconds(2f);
	
	_anim.Play("Zavesa");
	GitaraObjekat.SetActive(true);
	yield return new WaitForSeconds(0.0f);
	
	yield return new WaitForSeconds(1.5f);
	_anim.Play("zavesanagore");
	Gitara.clip = Song;
	Gitara.Play();
	yield return new WaitForSeconds(8.0f);
	// Stopping after 8 seconds cuts off any longer clip.
	Gitara.Stop();
	
	_anim.Play("Zavesa");
	
	yield return new WaitForSeconds(3.0f);
	GitaraObjekat.SetActive(false);
	
	_anim.Play("zavesanagore");
	
	yield return new WaitForSeconds(1.7f);
	Ikonica1.SetActive(true);
	Ikonica2.SetActive(true);
	Ikonica3.SetActive(true);
	Ikonica4.SetActive(true);
	Ikonica5.SetActive(true);
	Ikonica6.SetActive(true);
	Ikonica7.SetActive(true);
	Zavesa.SetActive(false);
	isOpen = false;	
	}
	

}
