/*
 * Builds a graph from numbered nodes and weighted edges kept in two lists, and derives adjacency
 * and incidence structures from them as integer matrices that print writes to the console. Nodes
 * and edges are appended with no check for duplicates or for edges naming absent nodes. The matrix
 * builders treat node numbers as positions 1..n, so they describe the graph only when nodes are
 * numbered consecutively from 1, as addNodi(1, n) produces. Tooltips pair the names in nodoData or
 * arcoData with each element's semicolon-separated data.
 */
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public class Grafo
    {
        /// <summary>
        /// Node record; data holds ';'-separated values matched by position with the names in
        /// nodoData.
        /// </summary>
        public class Nodo
        {
            public int num;//identificativo del nodo
            public point3D point; //vertici del nodo
            public string link; //link da aggiungere all'eventuale renderizzazione html
            public string data; //altri dati del nodo
            public Nodo(int num, point3D point,string link,string data)
            {
                this.num = num;
                this.point = point;
                this.link = link;
                this.data = data;
            }
        }
        /// <summary>
        /// Edge from nodo1 to nodo2; direction matters to the adjacency list and incidence matrix
        /// but not to isLinkNodi or getGradoNodo.
        /// </summary>
        public class Arco
        {
            public int nodo1;//nodo origine
            public int nodo2;//nodo destinazione
            public double peso;//peso dell'arco
            public string link; //link da aggiungere all'eventuale renderizzazione html
            public string data;//dati sull'arco
            public Arco(int nodo1 ,int nodo2, double peso,string link, string data)
            {
                this.nodo1 = nodo1;
                this.nodo2 = nodo2;
                this.peso = peso;
                this.link = link;
                this.data = data;
            }
        }

        #region variabili
        public List<Nodo> nodi;
        public List<Arco> archi;

        /// <summary>
        /// Keep the last results of makeMatriceAdiacenza and makeListaAdiacenza; each call rebuilds
        /// its matrix from scratch.
        /// </summary>
        private int[,] mAdiacenza;
        private int[,] listaAdiacenza;
        private int[,] mIncidenza;

        /// <summary>
        /// Semicolon-separated field names read by getTooltip, for example "costo;ore".
        /// </summary>
        public string nodoData="";
        public string arcoData="";
        #endregion

        #region creatori
        public Grafo()
        {
            nodi = new List<Nodo>();
            archi = new List<Arco>();
        }
        #endregion

        #region metodi di aggiunta
        public int getNumNodi()
        {
            return nodi.Count;
        }
        public int getNumArchi()
        {
            return archi.Count;
        }

        public void addNodi(int num1, int num2)
        {
            // The range is inclusive, so addNodi(1, 3) adds nodes 1, 2 and 3.
            for(int i=num1;i<=num2;i++)  addNodo(i, "");
        }
        public Nodo addNodo(int num)
        {
            return addNodo(num, "");
        }
        public Nodo addNodo(int num, string link)
        {
            // A new node has no point and empty data.
            Nodo n = new Nodo(num,null,link,"");
            nodi.Add(n);
            return n;
        }

        public void addArchi(int nodo,int[] nodi)
        {
            // Adds one edge of weight 0 from nodo to each listed node.
            foreach (int nodo2 in nodi) addArco(nodo, nodo2, 0, "");
        }

        public Arco addArco(int nodo1, int nodo2)
        {
            return addArco(nodo1, nodo2, 0, "");
        }
        public Arco addArco(int nodo1, int nodo2,double peso)
        {
            return addArco(nodo1, nodo2, peso, "");
        }
        public Arco addArco(int nodo1, int nodo2, double peso, string link)
        {
            Arco a = new Arco(nodo1,nodo2,peso,link, "");
            archi.Add(a);
            return a;
        }
        #endregion

        #region analisi del grafo
        /// <summary>
        /// Counts every edge touching the node in either direction; a self-loop such as (2,2) adds
        /// only one.
        /// </summary>
        public int getGradoNodo(int nodo)
        {
            int grado = 0;
            foreach(Arco arc in archi)
                if (arc.nodo1 == nodo || arc.nodo2 == nodo) grado++;
            return grado;
        }
        /// <summary>
        /// Returns 0 for a graph with no nodes or no edges.
        /// </summary>
        public int getMaxGrado()
        {
            int grado = 0;
            foreach(Nodo nod in nodi)
            {
                int h = getGradoNodo(nod.num);
                if (h > grado) grado = h;
            }
            return grado;
        }
        /// <summary>
        /// Linear search returning the first node with that number, or null.
        /// </summary>
        public Nodo findNodo(int num)
        {
            foreach (Nodo n in nodi)
                if (n.num == num) return n;
            return null;

        }
        #endregion

        #region altri metodi
        /// <summary>
        /// Builds a "num=&gt;&gt;link" header, then one "name=value" line per field when nodoData
        /// and the node's data have the same field count, otherwise the header alone. For example,
        /// nodoData "costo;ore" and data "10;2" on node 3 linked to "a.html" give
        /// "3=&gt;&gt;a.html", "costo=10" and "ore=2" on three lines.
        /// </summary>
        public string getTooltip(Nodo nodo)
        {
            string toRet = nodo.num.ToString()+"=>>"+nodo.link;
            string[] varNodo = nodoData.Split(';');
            string[] dataNodo = nodo.data.Split(';');
            if(varNodo!=null && dataNodo!=null && varNodo.Length==dataNodo.Length)
            {
                if(varNodo.Length>0)   toRet += "\n";
                for(int i=1;i<=varNodo.Length;i++)
                {
                    toRet += varNodo[i - 1] + "=" + dataNodo[i-1];
                    if (i < varNodo.Length) toRet += "\n";
                }
            }
            return toRet;
        }
        /// <summary>
        /// Same layout for edges, using arcoData and a "nodo1-nodo2=&gt;&gt;link" header.
        /// </summary>
        public string getTooltip(Arco arco)
        {
            string toRet = arco.nodo1.ToString()+"-"+arco.nodo2.ToString() + "=>>" + arco.link;
            string[] varArco = arcoData.Split(';');
            string[] dataArco = arco.data.Split(';');
            if (varArco != null && dataArco != null && varArco.Length == dataArco.Length)
            {
                if (varArco.Length > 0) toRet += "\n";
                for (int i = 1; i <= varArco.Length; i++)
                {
                    toRet += varArco[i - 1] + "=" + dataArco[i - 1];
                    if (i < varArco.Length) toRet += "\n";
                }
            }
            return toRet;
        }
        /// <summary>
        /// Tests both orientations, so the 1-or-0 result ignores direction.
        /// </summary>
        public int isLinkNodi(int nodo1,int nodo2)
        {
            for (int i = 1; i <= archi.Count; i++)
                if ((archi[i - 1].nodo1 == nodo1 && archi[i - 1].nodo2 == nodo2) || (archi[i - 1].nodo1 == nodo2 && archi[i - 1].nodo2 == nodo1)) return 1;
            return 0;
        }
        /// <summary>
        /// arco is a 1-based position in archi.
        /// </summary>
        public int isLinkArco(int nodo, int arco)
        {
            //ritorna 1 quando il nodo è uscente dall'arco
            //ritorna -1 quando il nodo è in ingresso nell'arco
            //ritorna 0 se il nodo non è collegato a quell'arco
            if (archi[arco - 1].nodo1 == nodo)
                return 1;
            else if (archi[arco - 1].nodo2 == nodo)
                return -1;
            else
                return 0;
        }
        /// <summary>
        /// Cell [i-1, j-1] is 1 when nodes numbered i and j share an edge in either direction, so
        /// the matrix is symmetric.
        /// </summary>
        public int[,] makeMatriceAdiacenza()
        {
            int n = getNumNodi();
            mAdiacenza = new int[n, n];
            for (int i = 1; i<=nodi.Count; i++)
                for (int j = 1; j <= nodi.Count; j++)
                    mAdiacenza[i-1, j-1] = isLinkNodi(i, j);
            return mAdiacenza;
        }
        /// <summary>
        /// Row i-1 lists, left to right, the destinations of edges leaving node i, excluding
        /// self-loops, and unused cells stay 0. The width is the largest degree, which counts both
        /// directions and so covers every outgoing edge. With edges (1,2), (1,3) and (3,1), the
        /// width is 3, row 0 is 2 3 0 and row 2 is 1 0 0.
        /// </summary>
        public int[,] makeListaAdiacenza()
        {
            int n = getNumNodi();
            int grado = getMaxGrado();
            listaAdiacenza = new int[n, grado];
            for (int i = 1; i <= nodi.Count; i++)
            {
                int j = 0;
                for (int k = 1; k <= archi.Count; k++)
                {
                    if (archi[k - 1].nodo1 == i && archi[k - 1].nodo2 != i)
                        listaAdiacenza[i - 1, j++] = archi[k - 1].nodo2;
                }
            }

            return listaAdiacenza;
        }

        /// <summary>
        /// The locals nodi and archi hide the fields, hence this.nodi and this.archi in the loops.
        /// A cell is 1 when node i is the edge's origin, -1 when it is the destination and 0
        /// otherwise; a self-loop gets 1 because the origin is tested first.
        /// </summary>
        public int[,] makeMatriceIncidenza()
        {
            int nodi = getNumNodi();
            int archi = getNumArchi();
            int[,] m = new int[nodi, archi];
            for (int i = 1; i <= this.nodi.Count; i++)
                for (int k=1; k<=this.archi.Count; k++)
                    m[i - 1, k - 1] = isLinkArco(i, k);
            return m;
        }
        #endregion

        /// <summary>
        /// GetUpperBound plus one gives each dimension's length; prints the title with the size,
        /// such as "A[3x3]", then one space-separated row per line and a separator line.
        /// </summary>
        public void print(string title, int[,] m)
        {
            int n = m.GetUpperBound(0)+1;
            int p = m.GetUpperBound(1)+1;
            Console.WriteLine(title+"[" + n.ToString() + "x" + p.ToString() + "]");
            for(int i=1;i<=n;i++)
            {
                for (int j = 1; j <= p; j++)
                    Console.Write(m[i - 1, j - 1].ToString()+" ");
                Console.WriteLine("");
            }
            Console.WriteLine("---------------------");
        }



    }

}
