using UnityEngine;

public class MG13Manager : BaseMGManager 
{
	[System.Serializable]
	public class VecInt2 //Нужен только внутри методов для манипуляций. Чтобы точно с целочилисленными координатами с серьезными округлениями
	{
		public int x;
		public int y;
		
		public VecInt2(int _x, int _y)
		{
			x=_x;
			y=_y;
		}
		public override string ToString ()
		{
			return "x="+x+" y="+y;
		}
		public static VecInt2 operator + (VecInt2 v1, VecInt2 v2)
		{ 
			return new VecInt2(v1.x+v2.x, v1.y+v2.y);
		}
		/// <summary>
		/// This is a component-wise product that scales a grid step into local units. For example,
		/// (-1,0) times (2,3) gives (-2,0).
		/// </summary>
		public static Vector2 operator * (VecInt2 v1, Vector2 v2)
		{ 
			return new Vector2(v1.x*v2.x, v1.y*v2.y);
		}
		public static VecInt2 operator * (VecInt2 v1, int scal)
		{ 
			return new VecInt2(v1.x*scal, v1.y*scal);
		}
	}

	/// <summary>
	/// pos is the tile's grid cell. It is updated when each move ends.
	/// </summary>
	[System.Serializable]
	public class FishkaType
	{
		public GameObject fishka;
		public VecInt2 pos;
	}
	
	[SerializeField]
	public FishkaType[] fishki;
	/// <summary>
	/// The single empty cell. Clicking a tile moves every tile between it and this cell.
	/// </summary>
	public VecInt2 freeFishkaPos;
	
	
	//Коэффициенты для определения пермещения фишки
	public Vector2 movingSize;
	
	//Хранит и манипулирует перемещением
	public CalculatePercent calcPercent;
	
	//На какое расстояние (в векторе в количестве фишек) и в какую сторону перемещаем
	private VecInt2 movingDir;
	//Перемещаемые фишки
	private FishkaType[] movingFishki;
	//Начальная позиция первой перемещаемой фишки
	private Vector2 movingFishki0Pos;
	
	public float duration=1.0f;
	
	public MG13Truba[] trubi;

	public AudioClip peremeschaem_plitku;//+
	
	/// <summary>
	/// Nothing is persisted, so each visit starts from the positions set in the inspector.
	/// </summary>
	protected override void LoadSceneStates ()
	{
	}
	protected override void Start ()
	{
		base.Start ();
		
		hudManager.SetVisibleSkip();

		
		UpdateSceneObjectStates();
		SceneHideBlack();
	}
	
	
	protected override void AfterSceneFadeBlack ()
	{
		base.AfterSceneFadeBlack ();
		
		hudManager.SwitchToModeMG(GetPanelStrings());
		hudManager.SetVisibleSkip();
	}
	
	protected override void SaveSceneStates ()
	{
	}
	
	public override void ClickBackButton ()
	{
		SwitchToScene("ww11");
	}
	
	public override void ClickBackground ()
	{
	}
	
	public override bool DragPredmetAndRemove (string name)
	{
		return false;
	}
	
	protected override void UpdateSceneObjectStates ()
	{
	}

	//Проверка на возможность передвинуть фишку. Запуск процесса перемещности (непосредственно прищет позиции делает пересчет в Update
	public void ClickFishka(GameObject fishkaGO)
	{
		//Если уже анимация, то игнорируем
		if(calcPercent.isRunning)
			return;
		
		//Определяем позицию нашей фишки
		FishkaType curFishka=GetFishkaPos(fishkaGO);
		if(curFishka==null)
		{
			print("very very bad");//Очень смутный случай, программного глюка
			return;
		}
		VecInt2 curPos=curFishka.pos;
		
		if(freeFishkaPos.y==curPos.y)//Если пустая фишка н адной горизонтали
		{
			if(freeFishkaPos.x<curPos.x)//Если на сдвиг вправо
			{
				movingFishki=new FishkaType[curPos.x-freeFishkaPos.x];
				// In horizontal moves, index 0 is always the tile with the smallest x, whichever
				// way they move. The Update formula lays the tiles out to the right of index 0.
				for(int i=freeFishkaPos.x+1, k=0;i<=curPos.x;i++, k++)
				{
					movingFishki[k]=GetFishkaFromPos(new VecInt2(i, curPos.y));
				}
				
				movingDir=new VecInt2(-1, 0);
			}
			else//Если на сдвиг влево
			{
				movingFishki=new FishkaType[freeFishkaPos.x-curPos.x];
				
				for(int i=curPos.x, k=0;i<freeFishkaPos.x;i++)
				{
					movingFishki[k++]=GetFishkaFromPos(new VecInt2(i, curPos.y));
				}
				
				movingDir=new VecInt2(1, 0);
			}
			//Достаем позицию первой перемещаемой фишки
			movingFishki0Pos=movingFishki[0].fishka.transform.localPosition;
			
			calcPercent.time=duration;
			calcPercent.StartCalculate();
			audio.PlayOneShot(peremeschaem_plitku);
		}
		else//Если на вертикалы свободная фишка
		if(freeFishkaPos.x==curPos.x)
		{			
			if(freeFishkaPos.y<curPos.y)//Если на сдвиг вниз
			{
				movingFishki=new FishkaType[curPos.y-freeFishkaPos.y];
				for(int i=freeFishkaPos.y+1;i<=curPos.y;i++)
				{
					movingFishki[i-(freeFishkaPos.y+1)]=GetFishkaFromPos(new VecInt2(curPos.x, i));
				}
				
				movingDir=new VecInt2(0, -1);
			}
			else//Если на сдвиг вверх
			{
				movingFishki=new FishkaType[freeFishkaPos.y-curPos.y];
				
				// In vertical moves, index 0 is always the tile next to the empty cell. The Update
				// formula relies on this order.
				for(int i=freeFishkaPos.y-1, k=0;i>=curPos.y;i--)
				{
					movingFishki[k++]=GetFishkaFromPos(new VecInt2(curPos.x, i));
				}
				
				movingDir=new VecInt2(0, 1);
			}
			//Достаем позицию первой перемещаемой фишки
			movingFishki0Pos=movingFishki[0].fishka.transform.localPosition;
			
			calcPercent.time=duration;
			calcPercent.StartCalculate();
			audio.PlayOneShot(peremeschaem_plitku);
		}
		else//Если не ничего не делаем
			return;
		
	}
	//По данной позиции находим фишку
	FishkaType GetFishkaPos(GameObject fishka)
	{
		foreach (FishkaType f in fishki)
		{
			if(f.fishka.Equals(fishka))
			{
				return f;
			}
		}
		return null;
	}
	
	//По данным координатам находим фишку
	FishkaType GetFishkaFromPos(VecInt2 pos)
	{
		foreach (FishkaType f in fishki)
		{
			if(f.pos.x==pos.x && f.pos.y==pos.y)
			{
				return f;
			}
		}
		print ("getfishkaFromPos in null"+pos);
		return null;
	}
	
	void Update()
	{
		if(calcPercent.isRunning)
		{
		
			
			// A tile is placed at base + dir*size*(i - t), so local y runs opposite to grid y.
			// When t reaches 1, each tile has moved exactly one cell.
			if(movingDir.x==0)//Если двигаем по вертикали
			{
				for(int i=0;i<movingFishki.Length;i++)
				{
					movingFishki[i].fishka.transform.localPosition=movingFishki0Pos+movingDir*(movingSize*(i-calcPercent.currentPercent));
				}
				
				// Tiles snap to their exact end positions, and each grid pos moves by dir. The
				// empty cell moves the opposite way by the number of tiles moved.
				if(calcPercent.currentPercent>=1)
				{
					for(int i=0;i<movingFishki.Length;i++)
					{
						
						movingFishki[i].fishka.transform.localPosition=movingFishki0Pos+movingDir*movingSize*(i-1);
						movingFishki[i].pos=movingFishki[i].pos+movingDir;
						
					}
					
					freeFishkaPos+=movingDir*-1*movingFishki.Length;
					
					calcPercent.StopCalculate();
					CheckMasktsPos();
				}
			}
			else//Если двигаем по горизантали
			{
				// Because dir*dir is 1, a tile is placed at base + size.x*i + dir.x*size.x*t.
				// Example: size.x=2, dir.x=-1, i=1, t=0.5 gives base+1.
				for(int i=0;i<movingFishki.Length;i++)
				{
					movingFishki[i].fishka.transform.localPosition=movingFishki0Pos+movingDir*(movingSize*calcPercent.currentPercent+ movingDir*movingSize*i);
				}
				
				if(calcPercent.currentPercent>=1)
				{
					for(int i=0;i<movingFishki.Length;i++)
					{
						
						movingFishki[i].fishka.transform.localPosition=movingFishki0Pos+movingDir*(movingSize*1+ movingDir*movingSize*i);
						movingFishki[i].pos=movingFishki[i].pos+movingDir;
					}
					
					freeFishkaPos+=movingDir*-1*movingFishki.Length;
					
					calcPercent.StopCalculate();
					CheckMasktsPos();
				}
			}
			
		}
	}
	
	/// <summary>
	/// Tiles 0, 1 and 2 raise the pipe with the same index when they sit at (0,3), (1,3) and (2,3).
	/// The order of fishki and trubi must match.
	/// </summary>
	void CheckMasktsPos()
	{
		if(fishki[0].pos.x==0 && fishki[0].pos.y==3)
		{
			trubi[0].UpAnim();
		}
		else trubi[0].DownAnim();
		
		if(fishki[1].pos.x==1 && fishki[1].pos.y==3)
		{
			trubi[1].UpAnim();
		}
		else trubi[1].DownAnim();
		
		if(fishki[2].pos.x==2 && fishki[2].pos.y==3)
		{
			trubi[2].UpAnim();
		}
		else trubi[2].DownAnim();
		
	}
	
	
	
	/// <summary>
	/// Each pipe calls this when it finishes rising. The game ends only when every pipe is up and
	/// idle.
	/// </summary>
	public void CheckForFinish()
	{
		bool isFinish=true;
		foreach (MG13Truba t in trubi)
		{
			if(!t.IsNameste())
			{
				isFinish=false;
				break;
			}
		}
		
		if(isFinish)
		{
			MiniGameFinished();
			//Это для того чтобы картинки актямиджированной не было
			GSManager.Instance.SetMG13ForScene11Done();
			SwitchToScene("ww11");
		}
	}

	public override void ClickSkip ()
	{
		base.ClickSkip ();
		GSManager.Instance.SetMG13ForScene11Done();
		SwitchToScene("ww11");
	}
}
