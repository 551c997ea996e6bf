using System;
using System.Collections.Generic;

using System.Net.Sockets;
using System.Threading;
using System.IO;

namespace AlleLix
{
	/// <summary>
	/// Line-based text client. A background thread reads lines into a queue, and ReadStr drains
	/// that queue on the caller's thread.
	/// </summary>
	public class NetClient
	{
		private TcpClient socket;
		private NetworkStream stream;
		private StreamReader reader;
		private StreamWriter writer;
		private Thread ReadTh;

		private List<string> RevString = new List<string>(); 


		// Constructor
		public NetClient(string ip, int port)
		{
			// Connects synchronously, so the constructor blocks until connected and throws if the
			// connection fails, after closing the socket.
			socket = new TcpClient();
			try{ socket.Connect(ip, port); }
			catch{ socket.Close(); throw; }
			writer = new StreamWriter(socket.GetStream());
			reader = new StreamReader(socket.GetStream());
			ReadTh = new Thread(new ThreadStart(Reader));
			
			ReadTh.Start();
		}

		/// <summary>
		/// 연결을 종료합니다.
		/// </summary>
		public void EndClient()
		{
			// The socket is closed first so the reader loop can stop before Join waits on it.
			socket.Close();
			ReadTh.Join();
			writer.Dispose();
			reader.Dispose();
		}

		/// <summary>
		/// 문자열을 보냅니다.
		/// </summary>
		/// <param name="msg">보낼 문자열</param>
		public bool SendText(string msg)
		{
			try {writer.WriteLine(msg);writer.Flush();}
			catch{ return false;}
			return true;
		}

		/// <summary>
		/// 문자열을 보냅니다.
		/// </summary>
		/// <param name="words">string[]</param>
		public bool SendText(string[] words)
		{
			string ss=string.Empty;
			for(int i=0;i<words.Length;i++)
			{
				// A space follows every item, including the last, so the line ends with a space.
				// An empty array sends an empty line.
				ss=ss+words[i]+" ";
			}
			return SendText(ss);
		}
		
		
		private void Reader()
		{
			while(socket.Connected)
			{
				string Text;
				try{Text = reader.ReadLine();
				// The end of the stream ends the loop; blank or whitespace-only lines are dropped.
				if( Text == null ) break;
				if( Text.Trim()!= string.Empty)
						{ 
					lock(RevString) RevString.Add(Text);
				}
					
					
					
					
				}catch(IOException e){ Text = e.Message;}
				
			
				System.Threading.Thread.Sleep(1);
			}
		}
		
		/// <summary>
		/// 받은 메세지를 가져옵니다. 없으면 false
		/// </summary>
		public bool ReadStr(out string Rev)
		{
			Rev = string.Empty;
			lock(RevString)
			if(RevString.Count == 0)
			{
				return (false);
			}
			else
			{
				// Messages come out in the order they arrived.
				Rev = RevString[0];
				RevString.RemoveAt(0);
				return(true);				
			}
		}
	}
}
