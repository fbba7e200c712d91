/*
 * STAND-IN for the ISCUS instrument board and its driver DLL (ISCUS.dll), which cannot be had here.
 * Built by 008_IscusAdapter/IscusAdapter.csproj into libISCUS.so; Mono finds it for
 * [DllImport("ISCUS.dll")] in 018's IscusAPI.cs. It exports the same entry points with the same
 * marshalling (UInt32 in/out, bool as a 4-byte BOOL, caller-allocated arrays) and keeps a plain model
 * of the machine instead of talking to an MCU:
 * - six step motors (X, Z, syringe, wash, reagent rack, vial rack): home is position 0, a relative
 *   move changes the position by exactly the steps asked (forward = +); a backward move that would
 *   pass home stops there and returns 2 (home switch activated); encoder = position / 38.4.
 * - binary inputs (013 Parameters.cs bits): the home bits of motors at 0, Z top at 0, the cannula
 *   sensor at or below the liquid surface; the other bits (rack, bottles, door, levels) and the vial
 *   bits come from the data file.
 * - the measuring cell: the pipetting syringe draws liquid while the cannula is at or below the liquid
 *   surface and air while it is above; a run of liquid becomes a plug, and the air drawn behind it moves
 *   the plug into the cell. A plug of a sample and the reagent drawn after it has the reagent's colour; from
 *   the reagent's draw its absorbance changes at a steady rate (a saturated enzyme, the same with every
 *   reagent) that takes it to the sample's reading from the data file 60 s after the draw (none: it stays at
 *   the reagent's); a plug of one liquid, and the system water after the syringe is emptied, are clear.
 *   The cell's centre lies 90.05 ul of draw behind the tip: it reads air once the air drawn behind the plug
 *   passes that, or while the air gap drawn before the plug lies there (a dispense takes back air first).
 * - analog readings, in volts: the detector 1.90 with the LED off, 2.40 through a clear cell, 2.20 through
 *   the reagent (its absorbance in mAbs, 1000 log10((2.40-1.90)/(V-1.90)), changes as the plug reacts),
 *   2.00 through air;
 *   a detector reading takes its time slot. The detector at 37 C, the chassis (in the ISCUS board's tenths
 *   of a degree) warmer as the fan runs slower, the supply rails at their nominal divided values; any
 *   channel given in the data file returns the file's values in turn instead.
 *
 * Data file: named by the environment variable ISCUS_DATA (none: the model alone). Read at
 * Initialize/Reset and again whenever it (or the name) changes. One setting per line, '#' starts a comment:
 *   inputs 0x30000        binary-input bits not set by the motors (default 0x30000: both bottles in)
 *   vials 0x1800          vial bits 0x800..0x4000 (GetVialStatus, GetBinaryIn)
 *   surface 15360         Z position where the cannula sensor fires (default 15360)
 *   sample 1177600 2.28   the detector's volts 60 s after the reagent's draw onto a sample drawn with the
 *                         cannula at that X position (one line per sample)
 *   detector 2.2 2.3 ...  volts for GetDetecSig, one per reading, taken in turn and repeated
 *   detectortemp 1.47     volts for GetDetecTemp; likewise temp (GetTemp), ref (GetRefVoltage),
 *                         5v (Get5V), 24v (Get24V), 0v (Get0V)
 * Initialize returns 20 when the named file can't be opened and 19 when a line can't be read.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <math.h>
#include <unistd.h>
#include <time.h>
#include <pthread.h>

typedef uint32_t UINT32;
typedef int32_t BOOL;

enum { MX, MZ, MSYR, MWASH, MREA, MVIAL, MOTORS };
enum { CH_DETECTOR, CH_DETECTORTEMP, CH_TEMP, CH_REF, CH_5V, CH_24V, CH_0V, CHANNELS };
static const char *channelNames[CHANNELS] = { "detector", "detectortemp", "temp", "ref", "5v", "24v", "0v" };
#define MAX_VALUES 4096
#define MAX_SAMPLES 64
#define DARK 1.90
#define CLEAR 2.40
#define REAGENT 2.20
#define AIR 2.00
/* The cell's centre: 90.05 ul of draw behind the cannula tip, in syringe steps (7256.69 a ul, the seed's factor). */
#define CELL 653465

static UINT32 position[MOTORS];
static UINT32 timeSlot[CHANNELS] = { 200, 200, 200, 200, 200, 200, 200 };
static double values[CHANNELS][MAX_VALUES];
static int valueCount[CHANNELS], nextValue[CHANNELS];
static UINT32 inputs = 0x30000, vials, surface = 15360, lastVials;
static UINT32 led, fan = 100, backlight = 100;
static UINT32 sampleX[MAX_SAMPLES];
static double sampleEnd[MAX_SAMPLES];
static int sampleCount;
/* The plug being drawn (its first liquid's X, its liquids, its reagent's draw on the board clock) and the plug in the cell. */
static UINT32 plugX, plugLiquids, plugReaction, cellX, cellReagent, cellSince;
/* Syringe steps of air drawn since the last liquid, and the length and the air gap before it of the plug being drawn and of the plug moved in. */
static UINT32 air, plugLength, plugGap, cellLength, cellGap;
/* The board's clock in ms, which runs in real time. */
static UINT32 BoardClock(void)
{
	struct timespec now;
	clock_gettime(CLOCK_MONOTONIC, &now);
	return (UINT32)(now.tv_sec * 1000 + now.tv_nsec / 1000000);
}
static struct stat fileStat;

/* Reads the data file; returns the driver's error code (0, 19 bad format, 20 not opened). One reader at a time, and the
 * inputs, vials and surface change in one step, so a caller on another thread never sees them half read. */
static pthread_mutex_t dataLock = PTHREAD_MUTEX_INITIALIZER;
static UINT32 LoadDataFile(void)
{
	const char *path = getenv("ISCUS_DATA");
	char line[65536];
	FILE *f;
	struct stat st;
	UINT32 result = 0, newInputs = 0x30000, newVials = 0, newSurface = 15360;
	int c;
	if (path == NULL || *path == 0) return 0;
	pthread_mutex_lock(&dataLock);
	f = fopen(path, "r");
	if (f == NULL) { pthread_mutex_unlock(&dataLock); return 20; }
	if (fstat(fileno(f), &st) == 0) fileStat = st;
	sampleCount = 0;
	for (c = 0; c < CHANNELS; c++) valueCount[c] = nextValue[c] = 0;
	while (fgets(line, sizeof line, f) != NULL)
	{
		char *hash = strchr(line, '#'), *word, *rest, *save;
		if (hash != NULL) *hash = 0;
		word = strtok_r(line, " \t\r\n", &save);
		if (word == NULL) continue;
		rest = strtok_r(NULL, "", &save);
		if (strcmp(word, "inputs") == 0 && rest != NULL) newInputs = strtoul(rest, NULL, 0);
		else if (strcmp(word, "vials") == 0 && rest != NULL) newVials = strtoul(rest, NULL, 0);
		else if (strcmp(word, "surface") == 0 && rest != NULL) newSurface = strtoul(rest, NULL, 0);
		else if (strcmp(word, "sample") == 0 && rest != NULL && sampleCount < MAX_SAMPLES)
		{
			char *end;
			sampleX[sampleCount] = strtoul(rest, &end, 0);
			sampleEnd[sampleCount++] = atof(end);
		}
		else
		{
			for (c = 0; c < CHANNELS && strcmp(word, channelNames[c]) != 0; c++);
			if (c == CHANNELS) { result = 19; continue; }
			for (char *v = strtok_r(rest, " \t\r\n", &save); v != NULL && valueCount[c] < MAX_VALUES; v = strtok_r(NULL, " \t\r\n", &save))
				values[c][valueCount[c]++] = atof(v);
		}
	}
	fclose(f);
	inputs = newInputs; vials = newVials; surface = newSurface;
	pthread_mutex_unlock(&dataLock);
	return result;
}

static void ReloadIfChanged(void)
{
	const char *path = getenv("ISCUS_DATA");
	struct stat st;
	if (path != NULL && *path != 0 && stat(path, &st) == 0 && (st.st_ino != fileStat.st_ino || st.st_size != fileStat.st_size
		|| st.st_mtim.tv_sec != fileStat.st_mtim.tv_sec || st.st_mtim.tv_nsec != fileStat.st_mtim.tv_nsec)) LoadDataFile();
}

/* Volts that give the value through CoreAdapter.ToTemperature's linear map (its inverse). */
static double TemperatureVolts(double value)
{
	return (5 - (value - 80.7938) / -17.3518) / 4.703703703703703;
}

static double Absorbance(double volts)
{
	return 1000 * log10((CLEAR - DARK) / (volts - DARK));
}

/* The detector through the cell: dark with the LED off, else as the cell's content lets the light through. */
static double DetectorVolts(void)
{
	double start = Absorbance(REAGENT), end = start;
	int i;
	if (led == 0) return DARK;
	/* Air at the cell: the air drawn behind the plug once it has carried the plug past, or the gap before the plug short of it. */
	if (plugLiquids == 0 && (air > CELL || (air + cellLength <= CELL && air + cellLength + cellGap > CELL))) return AIR;
	if (!cellReagent) return CLEAR;
	for (i = 0; i < sampleCount; i++)
		if (sampleX[i] == cellX) end = Absorbance(sampleEnd[i]);
	end = start + (end - start) * (BoardClock() - cellSince) / 60000;
	return DARK + (CLEAR - DARK) * pow(10, -end / 1000);
}

static double ModelVolts(int channel)
{
	switch (channel)
	{
		case CH_DETECTOR: return DetectorVolts();
		case CH_DETECTORTEMP: return TemperatureVolts(37.0);
		/* The ISCUS board's chassis sensor reads in tenths of a degree after the map (Machine.MeasureTemperature). */
		case CH_TEMP: return TemperatureVolts((25.0 + 15.0 * (100 - fan) / 100.0) / 10);
		case CH_REF: return 2.5;
		case CH_5V: return 5.0 / 4;
		case CH_24V: return 24.0 / 12;
		default: return 0.125;
	}
}

static double Reading(int channel)
{
	if (valueCount[channel] == 0) return ModelVolts(channel);
	if (nextValue[channel] >= valueCount[channel]) nextValue[channel] = 0;
	return values[channel][nextValue[channel]++];
}

static UINT32 ReadSingle(int channel, double *average, UINT32 *time)
{
	ReloadIfChanged();
	*average = Reading(channel);
	*time = BoardClock();
	return 0;
}

static UINT32 Move(int motor, UINT32 steps, BOOL forward)
{
	if (forward)
	{
		position[motor] += steps;
		return 0;
	}
	if (steps > position[motor])
	{
		position[motor] = 0;
		return 2;
	}
	position[motor] -= steps;
	return 0;
}

static UINT32 GetMotor(int motor, UINT32 *encoder, UINT32 *pos)
{
	*pos = position[motor];
	*encoder = (UINT32)(position[motor] / 38.4 + 0.5);
	return 0;
}

/* Vial bits that changed since the vial rack last reported them. */
static UINT32 VialChanges(void)
{
	UINT32 changed;
	ReloadIfChanged();
	changed = vials ^ lastVials;
	lastVials = vials;
	return changed;
}

UINT32 GoToHomeX(UINT32 speed, UINT32 ramp, UINT32 stepsize) { position[MX] = 0; return 0; }
UINT32 GoToHomeZ(UINT32 speed, UINT32 ramp, UINT32 stepsize) { position[MZ] = 0; return 0; }
UINT32 GoToHomeSyr(UINT32 speed, UINT32 ramp, UINT32 stepsize) { position[MSYR] = 0; plugLiquids = cellReagent = air = cellLength = cellGap = 0; return 0; }
UINT32 GoToHomeWash(UINT32 speed, UINT32 ramp, UINT32 stepsize) { position[MWASH] = 0; return 0; }
UINT32 GoToHomeReagent(UINT32 speed, UINT32 ramp, UINT32 stepsize) { position[MREA] = 0; return 0; }
UINT32 GoToHomeVial(UINT32 speed, UINT32 ramp, UINT32 stepsize) { position[MVIAL] = 0; return 0; }

UINT32 MoveRelativeX(UINT32 steps, UINT32 speed, UINT32 ramp, BOOL direction, UINT32 stepsize) { return Move(MX, steps, direction); }
UINT32 MoveRelativeZ(UINT32 steps, UINT32 speed, UINT32 ramp, BOOL direction, UINT32 stepsize) { return Move(MZ, steps, direction); }
UINT32 MoveRelativeSyr(UINT32 steps, UINT32 speed, UINT32 ramp, BOOL direction, UINT32 stepsize)
{
	if (direction && position[MZ] >= surface && ++plugLiquids == 1) { plugX = position[MX]; plugGap = air; plugLength = 0; }
	else if (direction && position[MZ] >= surface && plugLiquids == 2) plugReaction = BoardClock();
	else if (direction && position[MZ] < surface && plugLiquids > 0)
	{
		cellX = plugX;
		cellReagent = plugLiquids > 1;
		cellSince = plugReaction;
		cellLength = plugLength;
		cellGap = plugGap;
		plugLiquids = 0;
	}
	if (direction && position[MZ] >= surface) { plugLength += steps; air = 0; }
	else if (direction) air += steps;
	else air = steps < air ? air - steps : 0;
	return Move(MSYR, steps, direction);
}
UINT32 MoveRelativeWashPump(UINT32 steps, UINT32 speed, UINT32 ramp, BOOL direction, UINT32 stepsize) { return Move(MWASH, steps, direction); }
UINT32 MoveRelativeReagent(UINT32 steps, UINT32 speed, UINT32 ramp, BOOL direction, UINT32 stepsize) { return Move(MREA, steps, direction); }

UINT32 MoveRelativeVial(UINT32 steps, UINT32 speed, UINT32 ramp, BOOL direction, UINT32 stepsize, UINT32 *status)
{
	*status = VialChanges();
	return Move(MVIAL, steps, direction);
}

/* Moves the cannula down until its sensor meets the liquid surface. */
UINT32 MoveZRelativeCannula(UINT32 speed, UINT32 ramp, UINT32 stepsize)
{
	ReloadIfChanged();
	if (position[MZ] >= surface) return 5;
	position[MZ] = surface;
	return 0;
}

/* DC-motor racks: the position code (1 analysis, 2 load, 3 mixer) stands for the position. */
UINT32 MoveReagentRack(UINT32 pos, UINT32 speed, UINT32 timeout)
{
	if (pos < 1 || pos > 3) return 1;
	position[MREA] = pos;
	return 0;
}

UINT32 MoveVialRack(UINT32 pos, UINT32 speed, UINT32 *status, UINT32 timeout)
{
	if (pos < 1 || pos > 3) return 1;
	position[MVIAL] = pos;
	*status = VialChanges();
	return 0;
}

UINT32 MixReagent(UINT32 speed, UINT32 tilts, UINT32 timeout) { return 0; }

UINT32 GetXStepMotor(UINT32 *encoder, UINT32 *pos) { return GetMotor(MX, encoder, pos); }
UINT32 GetZStepMotor(UINT32 *encoder, UINT32 *pos) { return GetMotor(MZ, encoder, pos); }
UINT32 GetSyrStepMotor(UINT32 *encoder, UINT32 *pos) { return GetMotor(MSYR, encoder, pos); }
UINT32 GetWashStepMotor(UINT32 *encoder, UINT32 *pos) { return GetMotor(MWASH, encoder, pos); }
UINT32 GetReagentStepMotor(UINT32 *encoder, UINT32 *pos) { return GetMotor(MREA, encoder, pos); }
UINT32 GetVialStepMotor(UINT32 *encoder, UINT32 *pos) { return GetMotor(MVIAL, encoder, pos); }

UINT32 SetIdleX(void) { return 0; }
UINT32 SetIdleZ(void) { return 0; }
UINT32 SetIdleSyringe(void) { return 0; }
UINT32 SetIdleWash(void) { return 0; }
UINT32 SetIdleReagent(void) { return 0; }
UINT32 SetIdleVial(void) { return 0; }

UINT32 ConfigDetecSig(UINT32 slot) { timeSlot[CH_DETECTOR] = slot; return 0; }
UINT32 ConfigDetecTemp(UINT32 slot) { timeSlot[CH_DETECTORTEMP] = slot; return 0; }
UINT32 ConfigRefVoltage(UINT32 slot) { timeSlot[CH_REF] = slot; return 0; }
UINT32 Config5V(UINT32 slot) { timeSlot[CH_5V] = slot; return 0; }
UINT32 Config24V(UINT32 slot) { timeSlot[CH_24V] = slot; return 0; }
UINT32 Config0V(UINT32 slot) { timeSlot[CH_0V] = slot; return 0; }
UINT32 ConfigTemp(UINT32 slot) { timeSlot[CH_TEMP] = slot; return 0; }

/* One detector reading per time slot; time[i] is the board's clock at the end of slot i. A signal ends a
 * sleep early (Mono stops every thread with one for its garbage collection), so the rest of the slot is slept. */
UINT32 GetDetecSig(double *average, UINT32 average_length, UINT32 *time)
{
	ReloadIfChanged();
	for (UINT32 i = 0; i < average_length; i++)
	{
		struct timespec slot = { timeSlot[CH_DETECTOR] / 1000, timeSlot[CH_DETECTOR] % 1000 * 1000000L };
		average[i] = Reading(CH_DETECTOR);
		while (nanosleep(&slot, &slot) != 0);
		time[i] = BoardClock();
	}
	return 0;
}

UINT32 GetDetecTemp(double *average, UINT32 *time) { return ReadSingle(CH_DETECTORTEMP, average, time); }
UINT32 GetRefVoltage(double *average, UINT32 *time) { return ReadSingle(CH_REF, average, time); }
UINT32 Get5V(double *average, UINT32 *time) { return ReadSingle(CH_5V, average, time); }
UINT32 Get24V(double *average, UINT32 *time) { return ReadSingle(CH_24V, average, time); }
UINT32 Get0V(double *average, UINT32 *time) { return ReadSingle(CH_0V, average, time); }
UINT32 GetTemp(double *average, UINT32 *time) { return ReadSingle(CH_TEMP, average, time); }

UINT32 SetWaveLength(UINT32 LED)
{
	if (LED > 2) return 1;
	led = LED;
	return 0;
}

UINT32 SetFan(UINT32 percentage)
{
	if (percentage > 100) return 1;
	fan = percentage;
	return 0;
}

UINT32 GetVialStatus(UINT32 *bitpattern)
{
	ReloadIfChanged();
	*bitpattern = vials;
	return 0;
}

UINT32 RunWastePump(UINT32 speed, UINT32 timeout) { return 0; }
UINT32 SetMagneticValve(BOOL active) { return 0; }

UINT32 GetBinaryIn(UINT32 *bitpattern)
{
	UINT32 bits;
	ReloadIfChanged();
	bits = inputs | vials;
	if (position[MVIAL] == 0) bits |= 0x1;
	if (position[MX] == 0) bits |= 0x2;
	if (position[MZ] >= surface) bits |= 0x4;
	if (position[MZ] == 0) bits |= 0x8;
	if (position[MREA] == 0) bits |= 0x40;
	if (position[MSYR] == 0) bits |= 0x8000;
	if (position[MWASH] == 0) bits |= 0x80000;
	*bitpattern = bits;
	return 0;
}

/* Writes the version text as UTF-16 characters into the caller's 128-entry buffer. */
UINT32 GetVersion(uint16_t *drivers)
{
	const char *text = "ISCUS API Version: stand-in (stubs/ISCUS)\nMCU API Version: none\r\n";
	int i;
	for (i = 0; text[i] != 0 && i < 127; i++) drivers[i] = (uint16_t)text[i];
	drivers[i] = 0;
	return 0;
}

UINT32 Abort(UINT32 device) { return 0; }
UINT32 Reset(void) { return LoadDataFile(); }
UINT32 Initialize(void) { return LoadDataFile(); }
UINT32 Calibrate(void) { return 0; }
UINT32 SetLCDBacklight(UINT32 percentage) { backlight = percentage; return 0; }
UINT32 GetLCDBacklight(UINT32 *percentage) { *percentage = backlight; return 0; }
