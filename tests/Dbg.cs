using UnityEngine; using Xunit; using System.IO;
public class Dbg : GameTest { [Fact] public void D() {
 Continue(2, 27, 3, 13, 5, 4);
 GameObject b = Object.Instantiate(Events.eventObjects[7], new Vector3(15, 0.5f, 11), Quaternion.identity);
 string o = "";
 for (int i = 0; i < 600; i++) { Do("wait 1"); var t = TileOf(b); o += i + " " + b.transform.position + " tile " + Tile(t.Item1, t.Item2).getTileType() + "\n"; }
 File.WriteAllText("/tmp/dbg.txt", o);
} }
