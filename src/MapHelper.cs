/*
 * Maps a screen position to a map region id by testing it against polygons built from a shared
 * vertex table. Both lookups divide the position by the UI resize factors to get back to the
 * unscaled coordinates of the table, then return the index of the first polygon that contains it,
 * as a string. GetPosition covers polygons 0 to 40, then 51 and 52, which are renamed;
 * GetPositionCE covers 41 to 50. A miss returns "-1". PointInPolygon does the containment test for
 * both.
 */
using UnityEngine;

public class MapHelper
{
	//unscaled
	private static Vector2[] points =
	{
		new Vector2(116,193),
		new Vector2(130,220),
		new Vector2(164,238),
		new Vector2(206,170),
		new Vector2(150,131),
		new Vector2(147,277),
		new Vector2(216,322),
		new Vector2(241,274),
		new Vector2(274,205),
		new Vector2(286,186),
		new Vector2(348,232),
		new Vector2(312,302),
		new Vector2(358,312),
		new Vector2(402,308),
		new Vector2(496,313),
		new Vector2(500,277),
		new Vector2(385,430),
		new Vector2(610,460),
		new Vector2(626,334),
		new Vector2(542,314),
		new Vector2(548,261),
		new Vector2(628,280),
		new Vector2(449,470),
		new Vector2(448,442),
		new Vector2(520,449),
		new Vector2(513,490),
		new Vector2(188,376),
		new Vector2(232,405),
		new Vector2(273,340),
		new Vector2(233,318),
		new Vector2(196,455),
		new Vector2(250,489),
		new Vector2(292,512),
		new Vector2(330,470),
		new Vector2(285,443),
		new Vector2(396,505),
		new Vector2(419,477),
		new Vector2(336,374),
		new Vector2(530,480),
		new Vector2(518,536),
		new Vector2(574,546),
		new Vector2(600,502),
		new Vector2(506,574),
		new Vector2(410,560),
		new Vector2(355,560),
		new Vector2(336,510),
		new Vector2(354,620),
		new Vector2(226,542),
		new Vector2(224,596),
		new Vector2(164,586),
		new Vector2(173,515),
		new Vector2(55,490),
		new Vector2(85,570),
		new Vector2(84,674),
		new Vector2(148,674),
		new Vector2(362,660),
		new Vector2(374,694),
		new Vector2(444,718),
		new Vector2(452,656),
		new Vector2(414,655),
		new Vector2(420,635),
		new Vector2(492,648),
		new Vector2(504,720),
		new Vector2(512,660),
		new Vector2(560,665),
		new Vector2(572,578),
		new Vector2(716,662),
		new Vector2(725,585),
		new Vector2(708,754),
		new Vector2(766,758),
		new Vector2(785,675),
		new Vector2(805,605),
		new Vector2(870,694),
		new Vector2(900,628),
		new Vector2(950,705),
		new Vector2(956,646),
		new Vector2(635,480),
		new Vector2(610,512),
		new Vector2(680,570),
		new Vector2(740,565),
		new Vector2(745,510),
		new Vector2(836,576),
		new Vector2(890,582),
		new Vector2(910,455),
		new Vector2(845,460),
		new Vector2(800,450),
		new Vector2(700,490),
		new Vector2(690,450),
		new Vector2(618,406),
		new Vector2(704,354),
		new Vector2(786,360),
		new Vector2(804,384),
		new Vector2(912,608),
		new Vector2(970,625),
		new Vector2(912,524),
		new Vector2(995,530),
		new Vector2(956,414),
		new Vector2(1022,434),
		new Vector2(934,384),
		new Vector2(870,375),
		new Vector2(962,350),
		new Vector2(1020,330),
		new Vector2(934,320),
		new Vector2(973,261),
		new Vector2(798,322),
		new Vector2(718,263),
		new Vector2(820,246),
		new Vector2(828,290),
		new Vector2(886,290),
		new Vector2(920,292),
		new Vector2(934,246),
		new Vector2(892,166),
		new Vector2(956,200),
		new Vector2(806,238),
		new Vector2(836,354),
		new Vector2(894,304),
		new Vector2(880,220),
		new Vector2(910,492),
		new Vector2(952,432),
		new Vector2(716,258),
		new Vector2(762,403),
		new Vector2(803,525),
		new Vector2(873,650),
		new Vector2(736,686),
		new Vector2(678,579),
		new Vector2(632,448),
		new Vector2(576,328),
		new Vector2(528,494),
		new Vector2(569,614),
		new Vector2(380,500),
		new Vector2(410,408),
		new Vector2(199,383),
		new Vector2(215,530),
		new Vector2(198,601),
		new Vector2(252,690),
		new Vector2(324,616),
		new Vector2(320,550),
		new Vector2(360,440)
	};
	
	/// <summary>
	/// Each row lists vertex indices in order around one region, and the last vertex joins back to
	/// the first. A row's position in this array is the id returned to callers, except for rows 51
	/// and 52.
	/// </summary>
	private static int[][] polygons = 
	{
		new int[] { 0, 1, 2, 3, 4 },
		new int[] { 2, 7, 8, 3 },
		new int[] { 7, 11, 10, 9 },
		new int[] { 11, 12, 13, 14, 15, 10 },
		new int[] { 22, 25, 24, 23 },
		new int[] { 88, 87, 89, 18 },
		new int[] { 87, 86, 80, 85, 91, 90, 89 },
		new int[] { 77, 78, 79, 80, 76 },
		new int[] { 5, 6, 7, 2 },
		new int[] { 39, 40, 41, 38 },
		new int[] { 43, 42, 25, 36 },
		new int[] { 34, 33, 35, 36, 37 },
		new int[] { 30, 31, 34, 27 },
		new int[] { 27, 34, 37, 28 },
		new int[] { 26, 27, 28, 29 },
		new int[] { 31, 32, 33, 34 },
		new int[] { 81, 82, 83, 84 },
		new int[] { 85, 84, 83, 98, 99, 91 },
		new int[] { 104, 99, 100, 108 },
		new int[] { 107, 108, 109, 110, 106 },
		new int[] { 102, 100, 101, 103 },
		new int[] { 105, 104, 107, 106 },
		new int[] { 106, 110, 112, 111 },
		new int[] { 61, 64, 40, 39 },
		new int[] { 55, 59, 60, 46 },
		new int[] { 64, 66, 67, 65 },
		new int[] { 46, 61, 42, 44 },
		new int[] { 44, 43, 35, 45 },
		new int[] { 48, 46, 44, 47 },
		new int[] { 49, 48, 47, 50 },
		new int[] { 52, 49, 50, 51 },
		new int[] { 66, 70, 71, 67 },
		new int[] { 56, 57, 58, 55 },
		new int[] { 57, 62, 63, 58 },
		new int[] { 70, 72, 73, 71 },
		new int[] { 72, 74, 75, 73 },
		new int[] { 53, 54, 49, 52 },
		new int[] { 68, 69, 70, 66 },
		new int[] { 19, 18, 21, 20 },
		new int[] { 92, 93, 95, 94 },
		new int[] { 94, 95, 97, 96 },
		new int[] { 113, 114, 115, 116 },
		new int[] { 114, 117, 118, 115 },
		new int[] { 120, 121, 117, 114 },
		new int[] { 125, 124, 121, 120 },
		new int[] { 124, 123, 122, 121 },
		new int[] { 126, 125, 120, 119 },
		new int[] { 127, 128, 124, 125 },
		new int[] { 123, 129, 128, 127 },
		new int[] { 131, 132, 136, 137 },
		new int[] { 132, 133, 134, 135, 136 },
		new int[] { 16, 23, 24, 17, 88, 18, 14, 13 },
		new int[] { 79, 81, 84, 85 }
	};
	
	public static string GetPosition(Vector3 pos)
	{
		// For example, with a horizontal factor of 2, a click at x 400 is tested at x 200.
		pos.x /= Globals.ResizeUIFactorHor;
		pos.y /= Globals.ResizeUIFactorVert;
		
		int hit = -1;
		// The first match wins, so where polygons overlap the lower index takes precedence, and 0
		// to 40 always beat 51 and 52.
		for (int i = 0; i <= 40; i++)
		{
			if ( PointInPolygon(polygons[i], pos) )
			{
				hit = i;
				break;
			}
		}
		if (hit == -1 && PointInPolygon(polygons[51], pos) )
			hit = 51;
		if (hit == -1 && PointInPolygon(polygons[52], pos) )
			hit = 52;

		string id = hit.ToString();
		// Only these two regions return a named id; every other hit returns its index as text.
		switch (hit)
		{
			case 51:
				id = "3_1";
				break;
			case 52:
				id = "16_2";
				break;
		}
		
		return id;
	}

    public static string GetPositionCE(Vector3 pos)
    {
        pos.x /= Globals.ResizeUIFactorHor;
        pos.y /= Globals.ResizeUIFactorVert;

        int hit = -1;
        // Only the rows reserved for this map are tested, so a click in any other region returns
        // "-1".
        for (int i = 41; i <= 50; i++)
        {
            if (PointInPolygon(polygons[i], pos))
            {
                hit = i;
                break;
            }
        }

        string id = hit.ToString();
        switch (hit)
        {
            case 51:
                id = "3_1";
                break;
            case 52:
                id = "16_2";
                break;
        }

        return id;
    }

	/// <summary>
	/// Even-odd test: it counts how many polygon edges a horizontal ray from p crosses to its left.
	/// An odd count means inside; for a point inside a convex quad, exactly one edge is crossed.
	/// </summary>
	private static bool PointInPolygon(int[] poly, Vector2 p)
	{
		
		int pcount = poly.Length;
		int i, j = pcount - 1;
		bool oddNodes = false;
		
		for (i=0; i<pcount; i++) 
		{
			// The edge must straddle p.y, counting one end as below and the other as at or above.
			// This keeps a vertex lying exactly at p.y from being counted twice, and it guarantees
			// the two y values differ, so the division below never divides by zero.
			if ((points[poly[i]].y< p.y && points[poly[j]].y>=p.y
			||   points[poly[j]].y< p.y && points[poly[i]].y>=p.y))
			{
				// Edges lying wholly to the right of p cannot cross the ray, so they skip the
				// intersection math.
				if ((points[poly[i]].x <= p.x || points[poly[j]].x <= p.x)) 
				{
					oddNodes^=(points[poly[i]].x + (p.y-points[poly[i]].y)/(points[poly[j]].y-points[poly[i]].y)*(points[poly[j]].x-points[poly[i]].x)) < p.x;
				}
			}
			j=i;
		}
		return oddNodes;
	}
}
