/*
 * Stand-in for a device on a serial port (not the project's code): the XE-50 panel printer, or any peer that
 * only takes what is sent. Usage: serialpeer <port-name> <capture-file>
 * It opens a pseudo-terminal, makes <port-name> (for example "COM2:" in the program's working folder, the name
 * the program opens) a link to it, and appends every byte the program writes to <capture-file>. Run the
 * program with LD_PRELOAD=libserialshim.so so that the pseudo-terminal has modem lines.
 */
#define _XOPEN_SOURCE 600
#define _DEFAULT_SOURCE
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <termios.h>
#include <unistd.h>

int main(int argc, char **argv)
{
	int master;
	char buffer[1024];
	ssize_t count;
	FILE *capture;
	struct termios settings;

	master = posix_openpt(O_RDWR | O_NOCTTY);
	if (master < 0 || grantpt(master) || unlockpt(master))
	{
		perror("serialpeer");
		return 1;
	}
	/* Raw mode, so that what the program writes arrives byte for byte. */
	tcgetattr(master, &settings);
	cfmakeraw(&settings);
	tcsetattr(master, TCSANOW, &settings);
	unlink(argv[1]);
	if (symlink(ptsname(master), argv[1]))
	{
		perror("serialpeer");
		return 1;
	}
	capture = fopen(argv[2], "ab");
	if (!capture)
	{
		perror("serialpeer");
		return 1;
	}
	printf("%s\n", ptsname(master));
	fflush(stdout);
	for (;;)
	{
		count = read(master, buffer, sizeof(buffer));
		if (count < 0)
		{
			/* No program holds the port open: wait for the next one. */
			usleep(100000);
			continue;
		}
		fwrite(buffer, 1, count, capture);
		fflush(capture);
	}
}
