/*
 * Tests for the banner feature. WithServer finds a free loopback port and starts the BannerServer
 * process on it, passing a content folder when one is given. It waits for the server's first
 * output line, then runs the player with its proxy pointed at that port, and kills the server once
 * the run ends. One test expects the banner to show at its image size and to open its link on a
 * click. The other expects a banner file holding 0, or no server at all, to leave the panel
 * inactive with no errors.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class BannerTests
{
	/// <summary>Runs the player through the banner server started on a free loopback port.</summary>
	static string WithServer(string folder, string commands)
	{
		// Binding to port 0 makes the system assign an unused port, which is read back and then
		// released so the server process can bind it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "BannerServer.dll"));
		start.ArgumentList.Add(port.ToString());
		// With a null folder, the server gets only the port argument.
		if (folder != null)
		{
			start.ArgumentList.Add(folder);
		}
		using Process server = Process.Start(start);
		// Blocks until the server prints a line, so the player starts only after the server has
		// produced output.
		server.StandardOutput.ReadLine();
		// The finally block kills the server even if Play.Run throws, so no server process
		// outlives the test.
		try
		{
			return Play.Run("", commands, proxy: "http://127.0.0.1:" + port);
		}
		finally
		{
			server.Kill();
		}
	}

	[Fact]
	public void TheBannerShowsWithItsImageSizeAndATapOpensItsLink()
	{
		string output = WithServer(null, "wait 0.1; show bannerPanel; show bannerTexture; click banner");
		Assert.Contains("active=True", Play.Shown(output, "bannerPanel"));
		Assert.Contains("width=320, height=50", Play.Shown(output, "bannerTexture"));
		Assert.Contains("Analytics event In Banner parking_banner Click 0", output);
		Assert.Contains("OpenURL http://www.bannerhost.example/cd4/more.html", output);
	}

	[Fact]
	public void AZeroBannerOrNoServerShowsNothing()
	{
		// Lays out cd4/cd4_banner.txt containing 0 in a new temp folder, which the server receives
		// as its folder argument.
		string folder = Directory.CreateTempSubdirectory().FullName;
		Directory.CreateDirectory(Path.Combine(folder, "cd4"));
		File.WriteAllText(Path.Combine(folder, "cd4", "cd4_banner.txt"), "0");
		// The same commands run once through the server with the zero banner and once with no
		// proxy at all, and both outputs must pass the same checks.
		foreach (string output in new[] { WithServer(folder, "wait 0.1; show bannerPanel; click banner"), Play.Run("", "wait 0.1; show bannerPanel; click banner") })
		{
			Assert.Contains("active=False", Play.Shown(output, "bannerPanel"));
			Assert.DoesNotContain("OpenURL", output);
			Assert.DoesNotContain("Error", output);
		}
	}
}
