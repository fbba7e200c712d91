/*
 * Stand-in for the Windows CE system library coredll.dll (not the project's code), found by Mono as libcoredll.so.
 * Only the calls the project makes are here.
 * PlaySound: the device's speaker. This machine plays nothing; the call succeeds as on a device with sound.
 */
int PlaySound(const unsigned short *sound, void *module, unsigned int flags)
{
	return 1;
}
