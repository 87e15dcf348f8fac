/*
 * Drives the example's scene with typed commands through Game.Do and checks the book scripts'
 * static flags, the stub GUI's button list and the state of the books, pages and camera. Each test
 * gets a fresh scene and fresh flags from the SceneTest constructor, and the Do helper asserts
 * that every command is accepted. The waits outlast the clip lengths that Game sets: "wait 2.1"
 * runs 105 frames, past a 2-second camera flight, and "wait 1.1" runs 55, past a 1-second page
 * turn. Where no command fits, a few steps push input or run frames directly through Input and
 * Host.Frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BookTests : SceneTest {
	static readonly string[] flights={"flytomiddle", "flytoleft", "flytoright"};

	[Fact]
	public void Menu_fades_in_and_a_tap_sets_one_mode_and_closes_it () {
		// Fifty frames run, so the buttons checked are those the menu drew in the fiftieth.
		Do("wait 1");
		Assert.Equal(new[]{"Berättarröst", "Läs själv", "Automatisk läsning"}, GUI.buttons.Select(drawn => drawn.text));
		Assert.Equal(0.51f, GUI.color.a, 0.01f);
		// The click is handled in the button command's own frame, and the wait adds one more frame
		// before the flags are read.
		Do("button Läs själv", "wait 0.02");
		Assert.False(bookanimation.settings);
		Assert.True(bookanimation.readSelf);
		Assert.False(bookanimation.readToMe || bookanimation.autoPlay);
		// With the menu closed no such button is drawn, so Game.Do is called directly to read its
		// refusal.
		Assert.Equal("no button Berättarröst", game.Do("button Berättarröst"));
	}

	[Fact]
	public void Knocked_book_opens_and_another_knocked_meanwhile_is_put_back () {
		GameObject booster=new GameObject("booster"){tag="Player"};
		Do("knock Book2", "wait 0.1");
		Assert.Equal(2, bookanimation.bookNr);
		Assert.True(game.cam.animation.IsPlaying("flytoleft"));
		// Opening the book removes its Rigidbody.
		Assert.Null(Game.Book("Book2").rigidbody);
		Do("knock Book1", "wait 2");
		// 80 degrees is the tilt that Game gives every book at the start.
		Assert.Equal(80, Game.Book("Book1").transform.eulerAngles.x, 0.01f);
		Assert.Equal(2, bookanimation.bookNr);
		Assert.Null(GameObject.Find("booster"));
	}

	[Fact]
	public void Swipes_turn_one_page_at_a_time_with_caption_and_narration () {
		Do("button Berättarröst", "knock Book1", "wait 2.1", "swipe", "swipe");
		bookanimation book=Game.Book("Book1");
		// pagenr starts at 1, so of two swipes in consecutive frames only one turned a page.
		Assert.Equal(2, book.pagenr);
		Assert.True(book.page[0].animation.IsPlaying("rotate180degrees"));
		Assert.True(game.cam.animation.IsPlaying("zoomturn2"));
		Do("wait 1.1");
		Assert.All(new[]{book.textOutput, book.textOutputShadow1, book.textOutputShadow2},
			text => Assert.Equal("Lina bor i det röda huset\nIdag ska Lina hjälpa pappa i trädgården", text.text));
		Assert.True(book.page[1].audio.isPlaying);
	}

	[Fact]
	public void Reading_alone_shows_the_caption_with_no_narration () {
		Do("button Läs själv", "knock Book3", "wait 2.1", "swipe", "wait 1.1");
		bookanimation book=Game.Book("Book3");
		Assert.StartsWith("Lina lägger pussel", book.textOutput.text);
		Assert.DoesNotContain(book.page, page => page.audio.isPlaying);
	}

	[Fact]
	public void Drags_that_are_no_left_swipe_and_swipes_with_no_book_open_turn_nothing () {
		Do("button Berättarröst", "swipe", "wait 1");
		Assert.All(Game.books, name => Assert.Equal(1, Game.Book(name).pagenr));
		Do("knock Book1", "wait 2.1");
		// A drag to the right and a drag to the left shorter than the command's 20 units; each
		// frame clears its touch.
		foreach (float dragX in new[]{20f, -5f}) {
			Input.touches.Add(new Touch{phase=TouchPhase.Moved, deltaPosition=new Vector2(dragX, 0)});
			Host.Frame();
		}
		Assert.Equal(1, Game.Book("Book1").pagenr);
	}

	[Fact]
	public void Finished_book_closes_resets_and_flies_open_again () {
		Do("button Berättarröst", "knock Book3", "wait 2.1");
		// Nine turns cover the cover and eight pages, one for each child that Game made.
		for (int turn=0; turn<9; turn++)
			Do("swipe", "wait 1.1");
		bookanimation book=Game.Book("Book3");
		// Speed -1 runs the clip backwards, and the stub stops it when its time falls below 0.
		Assert.Equal(-1, game.cam.animation["flytoright"].speed);
		Assert.True(book.page[8].animation.IsPlaying("rotate180degrees"));
		Assert.Equal(-1.8f, book.page[8].animation["rotate180degrees"].speed, 0.001f);
		Do("wait 3.1");
		Assert.False(bookanimation.reading);
		Assert.Equal(0, bookanimation.bookNr);
		Assert.Equal(1, book.pagenr);
		Assert.Equal(80, book.transform.eulerAngles.x, 0.01f);
		Assert.Equal(4000, book.rigidbody.mass);
		Assert.Equal(1, book.page[8].animation["rotate180degrees"].speed);
		Assert.True(game.cam.audio.isPlaying);
		Do("knock Book3", "wait 1");
		Assert.Equal(3, bookanimation.bookNr);
		Assert.True(game.cam.animation.IsPlaying("flytoright"));
	}

	[Fact]
	public void Automatic_reading_goes_round_the_books_and_slides_the_camera () {
		Do("button Automatisk läsning");
		List<string> openings=new List<string>();
		// At most 3000 steps of 0.1 s, so the loop ends even if fewer than six books open.
		for (int step=0; step<3000 && openings.Count<6; step++) {
			int last=bookanimation.bookNr;
			Do("wait 0.1");
			if (bookanimation.bookNr!=last && bookanimation.bookNr>0) {
				// flights[bookNr-1] is the camera clip for that book: flytomiddle for Book1,
				// flytoleft for Book2 and flytoright for Book3.
				string opened="Book"+bookanimation.bookNr+" flying "+game.cam.animation.IsPlaying(flights[bookanimation.bookNr-1]);
				Do("wait 2.1");
				// After the flight, the camera's x matches the book's x: 0, -12 or 12.
				openings.Add(opened+" at x "+game.cam.transform.position.x);
			}
		}
		Assert.Equal(new[]{"Book1 flying True at x 0", "Book2 flying True at x -12", "Book3 flying True at x 12",
			"Book1 flying True at x 0", "Book2 flying True at x -12", "Book3 flying True at x 12"}, openings);
	}

	[Fact]
	public void Escape_stops_autoplay_sends_the_camera_home_and_restarts_every_book () {
		Do("button Automatisk läsning", "wait 5");
		bookanimation book=Game.Book("Book1");
		// Disturbs a page and the camera so that the reset after escape shows in the asserts
		// below.
		book.page[1].transform.localRotation=Quaternion.Euler(0, 0, 90);
		game.cam.transform.position=new Vector3(5, 5, 5);
		game.cam.transform.rotation=Quaternion.Euler(40, 0, 0);
		Do("escape");
		Assert.False(bookanimation.autoPlay);
		Do("wait 2.1");
		Assert.Equal(new Vector3(0, 7.598739f, -24.25942f), game.cam.transform.position);
		Assert.Equal(11.66f, game.cam.transform.eulerAngles.x, 0.01f);
		Assert.Equal(0, book.page[1].transform.localRotation.z);
		Assert.False(bookanimation.reading);
		Assert.Equal(0, bookanimation.bookNr);
		Assert.All(Game.books, name => Assert.Equal(80, Game.Book(name).transform.eulerAngles.x, 0.01f));
		Assert.All(Game.books, name => Assert.NotNull(Game.Book(name).rigidbody));
	}

	[Fact]
	public void Reading_position_zeroes_the_rotation_x_and_sets_the_height () {
		bookanimation book=Game.Book("Book1");
		book.readingPosition();
		// This is the quaternion's x component, not an Euler angle.
		Assert.Equal(0, book.transform.rotation.x);
		Assert.Equal(new Vector3(0, 0.691848f, 0), book.transform.position);
	}
}
