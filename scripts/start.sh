#!/usr/bin/env bash
# Starts the program: builds the solution, fills both sites' bin/ folders with the library output, then runs
# one fastcgi-mono-server4 (application "/" = the Web API site, "/wcf" = the WCF site) behind nginx on
# 127.0.0.1:$PORT, writes pid files into the run folder and waits until the sites answer.
# Stop it with scripts/stop.sh.
#
# Environment (all optional):
#   PORT            nginx port on 127.0.0.1 (default 8080)
#   FASTCGI_PORT    port between nginx and fastcgi-mono-server4 on 127.0.0.1 (default 9000)
#   CONFIGURATION   build configuration, Debug or Release (default Debug)
#   SKIP_BUILD      1: do not build, use what is in the library output folder
#   LIB_DIR         library output folder copied into the sites' bin/ (default bin/$CONFIGURATION/net48)
#   WEBAPI_SITE     folder of the "/" application (default 009_WebAPI/src/WebAPI)
#   WCF_SITE        folder of the "/wcf" application (default 007_PrinemexWebServiceWCFHostingIIS/src/site)
#   RUN_DIR         pid files, nginx config, logs and temp files (default .run)
#   CHECK_PATH      request that must answer below 500 before the start counts as done
#                   (default /systemDetails/GetSystemDetails)
#   WCF_CHECK_PATH  the same for the /wcf application (default /wcf/SystemDetails.svc; empty: not checked)
#   START_TIMEOUT   seconds to wait for each check (default 180)
set -euo pipefail

REPO="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
PORT="${PORT:-8080}"
FASTCGI_PORT="${FASTCGI_PORT:-9000}"
CONFIGURATION="${CONFIGURATION:-Debug}"
SKIP_BUILD="${SKIP_BUILD:-0}"
LIB_DIR="${LIB_DIR:-$REPO/bin/$CONFIGURATION/net48}"
WEBAPI_SITE="${WEBAPI_SITE:-$REPO/009_WebAPI/src/WebAPI}"
WCF_SITE="${WCF_SITE:-$REPO/007_PrinemexWebServiceWCFHostingIIS/src/site}"
RUN_DIR="${RUN_DIR:-$REPO/.run}"
CHECK_PATH="${CHECK_PATH-/systemDetails/GetSystemDetails}"
WCF_CHECK_PATH="${WCF_CHECK_PATH-/wcf/SystemDetails.svc}"
START_TIMEOUT="${START_TIMEOUT:-180}"

say() { echo "start.sh: $*"; }
fail() { echo "start.sh: $*" >&2; exit 1; }

for tool in mono fastcgi-mono-server4 nginx curl; do
  command -v "$tool" >/dev/null 2>&1 || fail "'$tool' is not installed (apt-get install mono-complete mono-fastcgi-server4 nginx-light curl)"
done

mkdir -p "$RUN_DIR"
RUN_DIR="$(cd "$RUN_DIR" && pwd)"
WEBAPI_SITE="$(cd "$WEBAPI_SITE" && pwd)"
WCF_SITE="$(cd "$WCF_SITE" && pwd)"

# A running copy started from this run folder is stopped first, so the new build is the one served.
if [ -f "$RUN_DIR/nginx.pid" ] || [ -f "$RUN_DIR/fastcgi-mono-server.pid" ]; then
  say "stopping the copy that is still running"
  RUN_DIR="$RUN_DIR" "$REPO/scripts/stop.sh"
fi

# 1. Build
if [ "$SKIP_BUILD" != "1" ]; then
  say "building ($CONFIGURATION)"
  dotnet build "$REPO/Prinemex.WebService.slnx" -c "$CONFIGURATION" -nologo -v quiet
fi
[ -d "$LIB_DIR" ] || fail "no library output in $LIB_DIR"

# 2. Fill each site's bin/ with the library, the Prinemex server stand-in, its data file and the package DLLs
for site in "$WEBAPI_SITE" "$WCF_SITE"; do
  # bin/ is build output (git-ignored) and is refilled; only in a folder that is a site
  [ -f "$site/Global.asax" ] && [ -f "$site/Web.config" ] || fail "$site has no Global.asax and Web.config"
  rm -rf "$site/bin"
  mkdir -p "$site/bin" "$site/App_Data/Logs"
  cp -R "$LIB_DIR/." "$site/bin/"
  if [ ! -f "$site/bin/PrinemexServer.data.xml" ] && [ -f "$REPO/stubs/PrinemexServer/PrinemexServer.data.xml" ]; then
    cp "$REPO/stubs/PrinemexServer/PrinemexServer.data.xml" "$site/bin/"
  fi
done

# the example plug-in goes into the Web API site's PLUGIN_PATH (~/PlugIns), its own assembly only
PLUGIN_DLL="$REPO/examples/ExamplePlugIn/bin/$CONFIGURATION/net48/ExamplePlugIn.dll"
if [ -f "$PLUGIN_DLL" ]; then
  mkdir -p "$WEBAPI_SITE/PlugIns/ExamplePlugIn"
  cp "$PLUGIN_DLL" "$WEBAPI_SITE/PlugIns/ExamplePlugIn/"
fi

# 3. nginx configuration: everything it writes stays inside the run folder
mkdir -p "$RUN_DIR/tmp"
temp_paths="    client_body_temp_path $RUN_DIR/tmp/client_body;
    fastcgi_temp_path $RUN_DIR/tmp/fastcgi;
    proxy_temp_path $RUN_DIR/tmp/proxy;"
nginx_build="$(nginx -V 2>&1)"
case "$nginx_build" in *--without-http_uwsgi_module*) ;; *) temp_paths="$temp_paths
    uwsgi_temp_path $RUN_DIR/tmp/uwsgi;" ;; esac
case "$nginx_build" in *--without-http_scgi_module*) ;; *) temp_paths="$temp_paths
    scgi_temp_path $RUN_DIR/tmp/scgi;" ;; esac
user_line=""
if [ "$(id -u)" = "0" ]; then
  # the workers write the request bodies into the run folder, which belongs to root
  user_line="user root;"
fi

cat > "$RUN_DIR/nginx.conf" <<EOF
# written by scripts/start.sh
$user_line
worker_processes 1;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log warn;

events {
    worker_connections 256;
}

http {
    access_log $RUN_DIR/nginx-access.log;
$temp_paths
    client_max_body_size 0;
    default_type application/octet-stream;

    server {
        listen 127.0.0.1:$PORT;
        server_name localhost;
        root $WEBAPI_SITE;

        location / {
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param HTTP_HOST \$http_host;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_read_timeout 600s;
            fastcgi_send_timeout 600s;
        }
    }
}
EOF
nginx -t -q -p "$RUN_DIR" -c "$RUN_DIR/nginx.conf" -e "$RUN_DIR/nginx-error.log" \
  || fail "nginx rejects $RUN_DIR/nginx.conf (see $RUN_DIR/nginx-error.log)"

# 4. fastcgi-mono-server4 with both applications, in its own session (process group)
say "starting fastcgi-mono-server4 on 127.0.0.1:$FASTCGI_PORT (/ -> $WEBAPI_SITE, /wcf -> $WCF_SITE)"
setsid fastcgi-mono-server4 \
  "/applications=/:$WEBAPI_SITE,/wcf:$WCF_SITE" \
  "/socket=tcp:127.0.0.1:$FASTCGI_PORT" \
  "/logfile=$RUN_DIR/fastcgi-mono-server.log" /loglevels=Standard \
  > "$RUN_DIR/fastcgi-mono-server.out" 2>&1 < /dev/null &
echo $! > "$RUN_DIR/fastcgi-mono-server.pid"

# 5. nginx (daemonizes; its master process writes $RUN_DIR/nginx.pid)
say "starting nginx on 127.0.0.1:$PORT"
if ! nginx -p "$RUN_DIR" -c "$RUN_DIR/nginx.conf" -e "$RUN_DIR/nginx-error.log"; then
  RUN_DIR="$RUN_DIR" "$REPO/scripts/stop.sh" || true
  fail "nginx did not start (see $RUN_DIR/nginx-error.log)"
fi

# 6. Wait until the applications answer (the first request starts each application)
show_body() {
  # an ASP.NET error page is shown as text, from its body on; anything else as it is
  if grep -qi '<body' "$1" 2>/dev/null; then
    sed -n '/<body/,$p' "$1" | sed -e 's/<[^>]*>//g' -e 's/&lt;/</g' -e 's/&gt;/>/g' -e 's/&quot;/"/g' -e "s/&#39;/'/g" -e 's/&amp;/\&/g' \
      | grep -v '^[[:space:]]*$' | head -n 30
  else
    head -c 3000 "$1"; echo
  fi
}
wait_for() {
  local path="$1" deadline=$((SECONDS + START_TIMEOUT)) code
  while :; do
    if ! kill -0 "$(cat "$RUN_DIR/fastcgi-mono-server.pid")" 2>/dev/null; then
      echo "start.sh: fastcgi-mono-server4 exited; its output:" >&2
      tail -n 40 "$RUN_DIR/fastcgi-mono-server.out" >&2 || true
      return 1
    fi
    code="$(curl -s -o "$RUN_DIR/check.out" -w '%{http_code}' --max-time 120 "http://127.0.0.1:$PORT$path" || true)"
    case "$code" in
      000|502|503|504) ;;
      [1234]??) say "GET $path answers $code"; return 0 ;;
      *) echo "start.sh: GET $path answers $code:" >&2; show_body "$RUN_DIR/check.out" >&2; return 1 ;;
    esac
    if [ "$SECONDS" -ge "$deadline" ]; then
      echo "start.sh: no answer from http://127.0.0.1:$PORT$path within ${START_TIMEOUT}s (last status $code)" >&2
      return 1
    fi
    sleep 1
  done
}

ok=1
[ -z "$CHECK_PATH" ] || wait_for "$CHECK_PATH" || ok=0
if [ "$ok" = "1" ] && [ -n "$WCF_CHECK_PATH" ]; then
  wait_for "$WCF_CHECK_PATH" || ok=0
fi
if [ "$ok" != "1" ]; then
  echo "start.sh: logs: $RUN_DIR/fastcgi-mono-server.log, $RUN_DIR/nginx-error.log, <site>/App_Data/Logs/" >&2
  RUN_DIR="$RUN_DIR" "$REPO/scripts/stop.sh" || true
  exit 1
fi

say "running: http://127.0.0.1:$PORT/ (Web API) and http://127.0.0.1:$PORT/wcf/ (WCF); stop with scripts/stop.sh"
